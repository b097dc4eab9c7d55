/*
 * Holds one rule's alert fields and renders them as a single HTML table row of label and value
 * cell pairs.
 */
using System.Net;
using WeR.Infrastructure;

namespace BL.PanelDetections.ParsingMessageConsumer
{
	public class ActvtAlrtInf
	{
		public int iReportRuleId { get; set; }

		public int iReportRuleGrd { get; set; }

		public string sReportRuleDt { get; set; }

		public string sReportRuleLbl { get; set; }

		public string sReportRuleVal { get; set; }

		public string sReportRuleInf { get; set; }

		public string sReportPriodLbl { get; set; }

		public string sReportPriodHrs { get; set; }

		public string sReportActvtLbl { get; set; }

		/// <summary>
		/// Unlike the other members this is a field, not a property, yet ToString still emits it as
		/// the tenth pair.
		/// </summary>
		public string sSvrt;

		/// <summary>
		/// Integers are formatted directly and each string goes through WebUtility.HtmlEncode, so
		/// "a&lt;b" appears as "a&amp;lt;b". A null string encodes to null, which string.Format
		/// prints as an empty cell.
		/// </summary>
		public override string ToString()
		{
			// The verbatim literal keeps its line breaks and indentation in the output. Its only
			// braces are placeholders 0 to 9, so any added literal brace must be doubled.
			return string.Format(@"
                <tr>
                    <td style='font-weight:bold'>iReportRuleId:</td>
                    <td>{0}</td>
                    <td style='font-weight:bold'>iReportRuleGrd:</td>
                    <td>{1}</td>
                    <td style='font-weight:bold'>sReportRuleDt:</td>
                    <td>{2}</td>
                    <td style='font-weight:bold'>sReportRuleLbl:</td>
                    <td>{3}</td>
                    <td style='font-weight:bold'>sReportRuleVal:</td>
                    <td>{4}</td>
                    <td style='font-weight:bold'>sReportRuleInf:</td>
                    <td>{5}</td>
                    <td style='font-weight:bold'>sReportPriodLbl:</td>
                    <td>{6}</td>
                    <td style='font-weight:bold'>sReportPriodHrs:</td>
                    <td>{7}</td>
                    <td style='font-weight:bold'>sReportActvtLbl:</td>
                    <td>{8}</td>
                    <td style='font-weight:bold'>sSvrt:</td>
                    <td>{9}</td>
                </tr>
            ", iReportRuleId, iReportRuleGrd, WebUtility.HtmlEncode(sReportRuleDt), WebUtility.HtmlEncode(sReportRuleLbl), WebUtility.HtmlEncode(sReportRuleVal), WebUtility.HtmlEncode(sReportRuleInf), WebUtility.HtmlEncode(sReportPriodLbl), WebUtility.HtmlEncode(sReportPriodHrs), WebUtility.HtmlEncode(sReportActvtLbl), WebUtility.HtmlEncode(sSvrt));
		}
	}
}
