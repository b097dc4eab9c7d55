/*
 * Holds a serializable low-activity alert with a last-event flag, an activity window in minutes, a
 * report, a rule array and a grade, and renders part of it as HTML table rows. ToString shows the
 * inherited deviceNumber, the flag, both window bounds and every rule inside a red nested table;
 * the report and Grade are not rendered.
 */
using System;
using System.Linq;
using WeR.Infrastructure;
using WeR.Infrastructure.Interfaces;
using WeR.Infrastructure.Interfaces.AdlEventModel;
using WeR.Infrastructure.Interfaces.Reports;
using System.Linq.Expressions;

namespace BL.PanelDetections.Alert
{
    /// <summary>
    /// Alert message - Low activity
    /// </summary>
    [Serializable]
    public class EHCP_EVENT_LOW_ACTIVITY_ALERT : EHCP_EVENT_MESSAGE, IEHCP_EVENT_LOW_ACTIVITY_ALERT
    {
        public bool isLastEvent { get; set; }

        /// <summary>
        /// Window start in minutes, printed as the raw number.
        /// </summary>
        public int activiyPeriodStartTimeMinutes { get; set; }

        public int activiyPeriodEndTimeMinutes { get; set; }

        public IResidentLowActivityReport ActivityInfoReport { get; set; }

        public IEHCP_EVENT_LOW_ACTIVITY_ONE_RULE[] rules { get; set; }

        public double Grade { get; set; }

        public override string ToString()
        {
            // A null rules array leaves the nested table empty instead of throwing; otherwise
            // string.Join concatenates each rule's ToString with no separator, and null entries
            // become empty text.
            return string.Format(@"
                <tr>
                    <td style='font-weight:bold'>deviceNumber:</td>
                    <td>{0}</td>
                    <td style='font-weight:bold'>isLastEvent:</td>
                    <td>{1}</td>
                    <td style='font-weight:bold'>activiyPeriodStartTimeMinutes:</td>
                    <td>{2}</td>
                    <td style='font-weight:bold'>activiyPeriodEndTimeMinutes:</td>
                    <td colspan='5'>{3}</td>
                </tr>
                <tr>
                    <td style='font-weight:bold'>rules:</td>
                    <td colspan='11'>
                        <table style='color: #ff0000' border='1'>
                            {4}
                        </table>
                    </td>
                </tr>
            ", deviceNumber, isLastEvent, activiyPeriodStartTimeMinutes, activiyPeriodEndTimeMinutes, rules == null ? string.Empty : string.Join("", rules.ToList()));
        }

    }
}
