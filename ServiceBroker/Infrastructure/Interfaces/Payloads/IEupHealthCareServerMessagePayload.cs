/*
 * Panel payload that extends IEupServerMessagePayload with a health care alert message, its string
 * form, an event code and an account id. Only SerializedHealthCareEventsMessage under tag 11 is
 * written, since the IAlertMsg object is ProtoIgnore and has to be rebuilt from that string.
 */
using ProtoBuf;
using WeR.Infrastructure.Enums.AdlEventModel;
using WeR.Infrastructure.Interfaces.AdlEventModel;

namespace ServiceBroker.Infrastructure.Interfaces.Payloads
{
    [ProtoContract]
    public interface IEupHealthCareServerMessagePayload : IEupServerMessagePayload
    {
        /// <summary>
        /// Disposed in the Consumer
        /// </summary>
        [ProtoIgnore]
        IAlertMsg HealthCareEventsMessage { get; set; }

        [ProtoMember(11)]
        string SerializedHealthCareEventsMessage { get; set; }

        [ProtoMember(12)]
        string EventCode { get; set; }

        [ProtoMember(13)]
        int AccountId { get; set; }
    }
}
