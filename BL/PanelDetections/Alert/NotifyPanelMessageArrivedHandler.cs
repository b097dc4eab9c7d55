/*
 * Records, per panel account, the time a message arrived by writing the current UTC time to the
 * panel table through the ADL data manager.
 */
using System;
using WeR.Infrastructure.Interfaces.AdlEventModel;
using WeR.Infrastructure.Interfaces.Notifies;
using WeR.Infrastructure.Interfaces.Panel;

namespace BL.PanelDetections.Alert
{
    /// <summary>
    /// Keeps when each panel's last message arrived.
    /// </summary>
    public class NotifyPanelMessageArrivedHandler : INotifyPanelMessageArrivedHandler
    {
        private readonly IPanelsDataManagerAdl _panelsDataManagerAdl;

        public NotifyPanelMessageArrivedHandler(IPanelsDataManagerAdl panelsDataManagerAdl)
        {
            _panelsDataManagerAdl = panelsDataManagerAdl;
        }

        public void NotifyPanelMessageArrived(ICorePanelInformation panelInformation)
        {
            // The server's clock at the moment of the call is used, not any time the message
            // carries.
            _panelsDataManagerAdl.UpdateLastMessageReceivedUtcInCpTbl(panelInformation.Account, DateTime.UtcNow);
        }
    }
}
