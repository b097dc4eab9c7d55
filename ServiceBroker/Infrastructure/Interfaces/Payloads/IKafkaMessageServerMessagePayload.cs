/*
 * Payload carrying one OriginalMessage string under protobuf tag 10.
 */
using ProtoBuf;

namespace ServiceBroker.Infrastructure.Interfaces.Payloads
{
    [ProtoContract]
    public interface IKafkaMessageServerMessagePayload : IServerMessagePayload
    {
        [ProtoMember(10)]
        string OriginalMessage { get; set; }
    }
}
