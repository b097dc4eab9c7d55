using ADLResources;
using LORRITOR.Bumblebee.Events;
using WeR.Infrastructure.Enums.AdlEventModel;
using WeR.Infrastructure.Interfaces.AdlEventModel;
using WeR.Infrastructure.Interfaces.Panel;
using PostSharp.Patterns.Diagnostics;
namespace BL.PanelDetections.Alert.Ext;

/// <summary>
/// Notify extension that sets the installation state in the DB upon receiving a panel test mode end status event.
/// </summary>
public class PanelTestModeEndStatusSetInstallStateNotifyExt : IAdlEventHandlingNotifyExt
{
    private readonly IPanelsDataManagerAdl _panelsDataManagerAdl;

    /// <summary>
    /// Initializes a new instance of the PanelTestModeEndStatusSetInstallStateNotifyExt class.
    /// </summary>
    /// <param name="panelsDataManagerAdl"></param>
    public PanelTestModeEndStatusSetInstallStateNotifyExt(IPanelsDataManagerAdl panelsDataManagerAdl)
    {
        _panelsDataManagerAdl = panelsDataManagerAdl;
    }

    /// <inheritdoc/>
    public void Notify(IAlertMsg message)
    {
        // The ehcpEvent check repeats the filter of the other handler, so both act on the same
        // subset of events that ShouldRun lets through.
        if (message.SpecificEvent is EHCP_PANEL_TEST_MODE_STATUS_RESULT { ehcpEvent: EHCP_EVENT.PANEL_TEST_MODE_STATUS_RESULT })
        {
            // Only DownloadingProfile is rolled back; any other install state, including
            // Uninstalled, is left as it is.
            if (_panelsDataManagerAdl.GetPanelInstallState(message.PanelId) == WeR.Infrastructure.Entites.Account.AdlExpressInstallStatusEnum.DownloadingProfile)
            {
                // Read and update are separate calls, so a state change between them can be
                // overwritten with Uninstalled.
                _panelsDataManagerAdl.UpdatePanelInstallState(message.PanelId, WeR.Infrastructure.Entites.Account.AdlExpressInstallStatusEnum.Uninstalled);
            }
        }
    }

    /// <inheritdoc/>
    public bool ShouldRun(IAlertMsg message)
    {
        return message.SpecificEvent is EHCP_PANEL_TEST_MODE_STATUS_RESULT;
    }
}
