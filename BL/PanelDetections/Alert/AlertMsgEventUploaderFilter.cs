/*
 * Decides whether a low-activity alert is held back from upload by comparing the event's grade
 * with the panel's abnormal-activity sensitivity. When the panel has no stored sensitivity, the
 * default of 8 is used. Other event types are not filtered.
 */
using WeR.Infrastructure.Interfaces.AdlEventModel;
using WeR.Infrastructure.Interfaces.AdlEventModel.Extentions;
using WeR.Infrastructure.Interfaces.Panel;
using WeR.Infrastructure.Enums.AdlEventModel;

namespace BL.PanelDetections.Alert
{
    public class AlertMsgEventUploaderFilter : IAlertMsgEventUploaderFilter
    {
        private IPanelsDataManagerAdl _panelsDataManagerAdl;

        /// <summary>
        /// PanelAbnormalActivitySensitivityDefaultValue
        /// </summary>
        private readonly decimal PanelAbnormalActivitySensitivityDefaultValue = 8m;

        public AlertMsgEventUploaderFilter(
            IPanelsDataManagerAdl panelsDataManagerAdl 
            )
        {
            _panelsDataManagerAdl = panelsDataManagerAdl;
        }

        public bool IsFiltered(IAlertMsg alertMsg)
        {
            if (alertMsg.SpecificEvent.ehcpEvent == EHCP_EVENT.EHCP_EVENT_LOW_ACTIVITY_ALERT)
            {
                var e = alertMsg.SpecificEvent as EHCP_EVENT_LOW_ACTIVITY_ALERT;
                decimal? panelAbnormalActivitySensitivity =
                    _panelsDataManagerAdl.GetPanelAbnormalActivitySensitivity(alertMsg.PanelId);
                var sensitivity = panelAbnormalActivitySensitivity.HasValue ?
                    panelAbnormalActivitySensitivity.Value : PanelAbnormalActivitySensitivityDefaultValue;

                // This is a lifted nullable comparison: a grade of 5 against a sensitivity of 8
                // gives true, so the alert is filtered. A null grade gives false, so the alert
                // passes.
                return e.Grade < (double?)sensitivity;

            }
            // Events other than low-activity alerts are never filtered here.
            return false;
        }
    }
}
