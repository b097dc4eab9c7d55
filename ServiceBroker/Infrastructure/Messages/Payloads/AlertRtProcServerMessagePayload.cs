/*
 * Payload of the AdlAlertRtProc message type: the fields of one alert under their own names, plus
 * an alert object whose serialized text is kept beside it.
 */
using System;
using ServiceBroker.Infrastructure.Interfaces.Payloads;
using WeR.Infrastructure.Interfaces.AdlEventModel;

namespace ServiceBroker.Infrastructure.Messages.Payloads
{
    public class AlertRtProcServerMessagePayload : ServerMessagePayloadBase, IAlertRtProcServerMessagePayload
    {
        private IAlertMsg _healthCareEventsMessage;

        public int iCpId { get; set; }

        public int iDevId { get; set; }

        public DateTime dTime { get; set; }

        public DateTime dLogTime { get; set; }

        public string iType { get; set; }

        public int iState { get; set; }

        public string originalMsg { get; set; }

        public int? iParam1 { get; set; }

        public int? iParam2 { get; set; }

        public int? iParam3 { get; set; }

        public int? iParam4 { get; set; }

        public int? iParam5 { get; set; }

        /// <summary> Setting the alert also sets its serialized form, which is what travels. </summary>
        public IAlertMsg HealthCareEventsMessage
        {
            // The getter returns only the object given to the setter and never parses
            // SerializedHealthCareEventsMessage, so a payload whose string alone was filled
            // returns null here. Setting null clears the string too.
            get => _healthCareEventsMessage;
            set
            {
                _healthCareEventsMessage = value;
                SerializedHealthCareEventsMessage = value?.Serialize();
            }
        }

        public string SerializedHealthCareEventsMessage { get; set; }
    }
}
