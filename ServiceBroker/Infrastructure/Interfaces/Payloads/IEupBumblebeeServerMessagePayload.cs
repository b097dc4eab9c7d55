/*
 * Panel payload that extends IEupServerMessagePayload with an event message object, its string
 * form, an event code and an account id. The object is ProtoIgnore, so only
 * SerializedBumblebEventsMessage under tag 11 travels, next to EventCode and AccountId under tags
 * 12 and 13.
 */
using LORRITOR.Bumblebee.Events;
using ProtoBuf;
using WeR.Infrastructure.Enums;
using WeR.Infrastructure.Enums.AdlEventModel;

namespace ServiceBroker.Infrastructure.Interfaces.Payloads
{
    [ProtoContract]
    public interface IEupBumblebeeServerMessagePayload : IEupServerMessagePayload
    {

        /// <summary>
        ///  Disposed in the Consumer
        /// </summary>
        [ProtoIgnore]
        EventsMessage BumblebeeEventsMessage { get; set; }

        [ProtoMember(11)]
        string SerializedBumblebEventsMessage { get; set; }

        [ProtoMember(12)]
        string EventCode { get; set; }

        [ProtoMember(13)]
        int AccountId { get; set; }
    }
}
