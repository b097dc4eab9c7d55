/*
 * Subscriber manager payload with an Identifier, a Data string, a HasSerializedData flag, an event
 * code and an account id under tags 22 to 26. A separate generic interface adds a
 * SerializedMessage of any type TFormattedMessageType.
 */
using ProtoBuf;

namespace ServiceBroker.Infrastructure.Interfaces.Payloads
{
    [ProtoContract]
    public interface IEupSubscriberManagerInternalServerMessagePayload : IEupServerMessagePayload
    {
        [ProtoMember(22)]
        string Identifier { get; set; }

        [ProtoMember(23)]
        string Data { get; set; }

        [ProtoMember(24)]
        bool HasSerializedData { get; set; }

        [ProtoMember(25)]
        string EventCode { get; set; }

        [ProtoMember(26)]
        int AccountId { get; set; }
    }

    [ProtoContract]
    public interface IEupSubscriberManagerMessageData<TFormattedMessageType>
    {
        /// <summary>
        /// Tag 27 comes right after the payload's 22 to 26.
        /// </summary>
        [ProtoMember(27)]
        TFormattedMessageType SerializedMessage { get; set; }
    }
}
