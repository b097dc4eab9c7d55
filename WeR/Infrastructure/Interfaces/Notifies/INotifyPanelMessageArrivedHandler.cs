using WeR.Infrastructure.Interfaces.AdlEventModel;

namespace WeR.Infrastructure.Interfaces.Notifies
{
    /// <summary>
    /// Told of every message that arrives from a panel.
    /// </summary>
    public interface INotifyPanelMessageArrivedHandler
    {
        void NotifyPanelMessageArrived(ICorePanelInformation panelInformation);
    }
}
