using WeR.Infrastructure.Enums.AdlEventModel;
using WeR.Infrastructure.Interfaces.AdlEventModel;
using WeR.Infrastructure.Interfaces.Notification;

namespace BL.PanelDetections.Notification
{
    /// <summary>
    /// The notification rules handle a device's tamper and its end (the device fully installed
    /// again); their sequence is the one the panel numbers the tamper events with.
    /// </summary>
    public class NotificationEventSendValidator : INotificationEventSendValidator
    {
        public bool IsEventHandled(EHCP_EVENT eventCode)
        {
            return eventCode == EHCP_EVENT.EHCP_EVENT_DEVICE_TAMPERED || eventCode == EHCP_EVENT.EHCP_EVENT_DEVICE_FULLY_INSTALLED;
        }

        /// <returns>0 for an event that carries no sequence</returns>
        public long GetSequence(IEHCP_EVENT_MESSAGE eventMessage, EHCP_EVENT eventCode)
        {
            return eventMessage is IEHCP_EVENT_TAMPER tamper ? tamper.sequence : 0;
        }
    }
}
