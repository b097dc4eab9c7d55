/*
 * Holds the settings of one activity report rule and renders them as HTML. Seven members are
 * auto-properties and the rest are public fields. ToString writes all twenty-one values as one
 * table row of alternating bold label cells and value cells.
 */
namespace BL.PanelDetections.ParsingMessageConsumer
{
    public class ActvtReportRules
    {
        /// <summary>
        /// Only the members through bUnconditionalRule are properties, so code that enumerates
        /// properties by reflection sees seven values, not the fields below.
        /// </summary>
        public int iRuleId {get;set;}
        public string sStartTime {get;set;}
        public string sEndTime {get;set;}
        public int iAnalysisTypeId{get;set;}
        public string sRuleType{get;set;}
        public int iRuleThType{get;set;}
        public bool bUnconditionalRule{get;set;}
        public string sActvtType;
        public string sActvtLblType;
        /// <summary>
        /// Held as text despite its prefix, so it is written into the row exactly as stored, with
        /// no numeric formatting.
        /// </summary>
        public string iMinDuration;
        public string sRuleLbl;
        public string sRulePriodLbl;
        public int iGroupId;
        public int iGrade;
        public string sRuleTxtLow;
        public string sRuleTxtHigh;
        public string sRuleTxtNoActvt;
        public string sRuleTxtVryLow;
        public string sRuleTxtVryHigh;
        public string sRuleTxtNormal;
        public string sRuleUnits;


        /// <summary>
        /// Returns a bare &lt;tr&gt; fragment, not a complete table, so the result must be placed
        /// inside a table element to display as one. A null string member yields an empty cell, and
        /// bUnconditionalRule appears as True or False.
        /// </summary>
        public override string ToString()
        {
            // The verbatim interpolated string keeps its line breaks and indentation in the
            // output. Attributes use single quotes so no double quotes need escaping.
            string html = $@"
                <tr>
                    <td style='font-weight:bold'>iRuleId:</td>
                    <td>{iRuleId}</td>
                    <td style='font-weight:bold'>sStartTime:</td>
                    <td>{sStartTime}</td>
                    <td style='font-weight:bold'>sEndTime:</td>
                    <td>{sEndTime}</td>
                    <td style='font-weight:bold'>iAnalysisTypeId:</td>
                    <td>{iAnalysisTypeId}</td>
                    <td style='font-weight:bold'>sRuleType:</td>
                    <td>{sRuleType}</td>
                    <td style='font-weight:bold'>iRuleThType:</td>
                    <td>{iRuleThType}</td>
                    <td style='font-weight:bold'>bUnconditionalRule:</td>
                    <td>{bUnconditionalRule}</td>
                    <td style='font-weight:bold'>sActvtType:</td>
                    <td>{sActvtType}</td>
                    <td style='font-weight:bold'>sActvtLblType:</td>
                    <td>{sActvtLblType}</td>
                    <td style='font-weight:bold'>iMinDuration:</td>
                    <td>{iMinDuration}</td>
                    <td style='font-weight:bold'>sRuleLbl:</td>
                    <td>{sRuleLbl}</td>
                    <td style='font-weight:bold'>sRulePriodLbl:</td>
                    <td>{sRulePriodLbl}</td>
                    <td style='font-weight:bold'>iGroupId:</td>
                    <td>{iGroupId}</td>
                    <td style='font-weight:bold'>iGrade:</td>
                    <td>{iGrade}</td>
                    <td style='font-weight:bold'>sRuleTxtLow:</td>
                    <td>{sRuleTxtLow}</td>
                    <td style='font-weight:bold'>sRuleTxtHigh:</td>
                    <td>{sRuleTxtHigh}</td>
                    <td style='font-weight:bold'>sRuleTxtNoActvt:</td>
                    <td>{sRuleTxtNoActvt}</td>
                    <td style='font-weight:bold'>sRuleTxtVryLow:</td>
                    <td>{sRuleTxtVryLow}</td>
                    <td style='font-weight:bold'>sRuleTxtVryHigh:</td>
                    <td>{sRuleTxtVryHigh}</td>
                    <td style='font-weight:bold'>sRuleTxtNormal:</td>
                    <td>{sRuleTxtNormal}</td>
                    <td style='font-weight:bold'>sRuleUnits:</td>
                    <td>{sRuleUnits}</td>
                </tr>
            ";
            // The whitespace around the row is returned too, which HTML ignores when several rows
            // are joined.
            return html;
        }
    }

}
