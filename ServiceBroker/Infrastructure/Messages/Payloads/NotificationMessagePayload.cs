/*
 * Payload of the NotificationMessage type: one alert's group, subtype, time, device label,
 * severity, database id and notification type, with the alert object and its serialized text.
 */
using System;
using ServiceBroker.Infrastructure.Interfaces.Payloads;
using WeR.Infrastructure.Enums.AdlEventModel;
using WeR.Infrastructure.Interfaces.AdlEventModel;

namespace ServiceBroker.Infrastructure.Messages.Payloads
{
    public class NotificationMessagePayload : ServerMessagePayloadBase, INotificationMessagePayload
    {
        private IAlertMsg _alertMsg;

        public int CpId { get; set; }

        public eAlertGroupType AlrtGroupType { get; set; }

        public E_AlertType AlrtSubType { get; set; }

        public DateTime AlertDateTime { get; set; }

        public string DeviceLabel { get; set; }

        public string Severity { get; set; }

        public string GenericParam { get; set; }

        public int AlertIdDb { get; set; }

        public NotificationTypes NotificationType { get; set; }

        /// <summary> Setting the alert also sets its serialized form, which is what travels. </summary>
        public IAlertMsg AlertMsg
        {
            // The getter never rebuilds the object from SerializedAlertMsg, so on a payload where
            // only that text was set it returns null. Assigning null clears both.
            get => _alertMsg;
            set
            {
                _alertMsg = value;
                SerializedAlertMsg = value?.Serialize();
            }
        }

        public string SerializedAlertMsg { get; set; }
    }
}
