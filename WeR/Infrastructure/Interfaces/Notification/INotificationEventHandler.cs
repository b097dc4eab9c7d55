using WeR.Infrastructure.Enums.AdlEventModel;
using WeR.Infrastructure.Interfaces.AdlEventModel;

namespace WeR.Infrastructure.Interfaces.Notification
{
    /// <summary>
    /// Decides whether a device's event is notified now, suppressed or postponed, and records what
    /// was sent.
    /// </summary>
    public interface INotificationEventHandler
    {
        AdlNotificationEventCheckResult IsNeedToSendNotificationFor(string panelAccount, int deviceNumber, EHCP_EVENT eventCode, long sequence);

        void SetNotificationSent(IAlertMsg alertMsg, EHCP_EVENT eventCode);

        void SetAlertSent(IAlertMsg alertMsg, EHCP_EVENT eventCode);
    }
}
