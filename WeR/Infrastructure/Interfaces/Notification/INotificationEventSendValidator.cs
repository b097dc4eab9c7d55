using WeR.Infrastructure.Enums.AdlEventModel;
using WeR.Infrastructure.Interfaces.AdlEventModel;

namespace WeR.Infrastructure.Interfaces.Notification
{
    /// <summary>
    /// Which events are postponed, and the sequence that tells a newer notification from an older.
    /// </summary>
    public interface INotificationEventSendValidator
    {
        bool IsEventHandled(EHCP_EVENT eventCode);

        long GetSequence(IEHCP_EVENT_MESSAGE eventMessage, EHCP_EVENT eventCode);
    }
}
