/*
 * Payload carrying one OriginalMessage string under protobuf tag 10, in the same form as the Kafka
 * message payload.
 */
using ProtoBuf;

namespace ServiceBroker.Infrastructure.Interfaces.Payloads
{
    [ProtoContract]
    public interface IPersMessageServerMessagePayload : IServerMessagePayload
    {
        [ProtoMember(10)]
        string OriginalMessage { get; set; }
    }
}
