/*
 * Sets a panel's install state to Configured when an alert carries a panel test-mode status
 * result, through the injected panel data manager. ShouldRun gates on the event's type, and Notify
 * also checks the event code.
 */
using LORRITOR.Zeus.Core.Model;
using ServiceBroker.Infrastructure.Attributes.Metrics;
using WeR.DataAccess;
using WeR.Infrastructure.Enums.AdlEventModel;
using WeR.Infrastructure.Entites.Account;
using WeR.Infrastructure.Interfaces.AdlEventModel;
using WeR.Infrastructure.Interfaces.Panel;

namespace BL.PanelDetections.Alert.Ext
{
    public class PanelTestModeStartStatusSetInstallStateNotifyExt : IAdlEventHandlingNotifyExt
    {
        private readonly IPanelsDataManagerAdl _panelsDataManagerAdl;

        public PanelTestModeStartStatusSetInstallStateNotifyExt(IPanelsDataManagerAdl panelsDataManagerAdl)
        {
            _panelsDataManagerAdl = panelsDataManagerAdl;
        }

        [CountInvocations]
        [Time]
        public void Notify(IAlertMsg message)
        {
            var panelStatus = message.SpecificEvent as EHCP_PANEL_TEST_MODE_STATUS_RESULT;
            // A mismatched type or event code returns before any install state is written.
            if (panelStatus == null || panelStatus.ehcpEvent != EHCP_EVENT.E_EHCP_PANEL_TEST_MODE_STATUS_RESULT) return;

            // There is no try/catch here, so an exception from this update reaches the caller of
            // Notify.
            _panelsDataManagerAdl.UpdatePanelInstallState(message.PanelId, AdlExpressInstallStatusEnum.Configured);
        }

        [CountInvocations]
        [Time]
        public bool ShouldRun(IAlertMsg message)
        {
            return message.SpecificEvent is EHCP_PANEL_TEST_MODE_STATUS_RESULT;
        }
    }
}
