/*
 * Payload of the EupHealthCare message type: a panel and account, an event code, and an alert
 * object kept together with its serialized text.
 */
using ServiceBroker.Infrastructure.Interfaces.Payloads;
using WeR.Infrastructure.Interfaces.AdlEventModel;

namespace ServiceBroker.Infrastructure.Messages.Payloads
{
    public class EupHealthCareServerMessagePayload : ServerMessagePayloadBase, IEupHealthCareServerMessagePayload
    {
        private IAlertMsg _healthCareEventsMessage;

        public int PanelId { get; set; }

        /// <summary> Setting the alert also sets its serialized form, which is what travels. </summary>
        public IAlertMsg HealthCareEventsMessage
        {
            // Only the setter links the two; the getter never parses the string, so a payload with
            // only the text filled returns null here.
            get => _healthCareEventsMessage;
            set
            {
                _healthCareEventsMessage = value;
                SerializedHealthCareEventsMessage = value?.Serialize();
            }
        }

        public string SerializedHealthCareEventsMessage { get; set; }

        public string EventCode { get; set; }

        public int AccountId { get; set; }
    }
}
