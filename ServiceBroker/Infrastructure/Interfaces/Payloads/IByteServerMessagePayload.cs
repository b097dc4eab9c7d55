/*
 * Payload that carries raw bytes under protobuf tag 10; the protocol byte payload extends it.
 */
using ProtoBuf;

namespace ServiceBroker.Infrastructure.Interfaces.Payloads
{
    [ProtoContract]
    public interface IByteServerMessagePayload : IServerMessagePayload
    {
        [ProtoMember(10)]
        byte[] Data { get; set; }
    }
}
