/*
 * Base payload contract: one read-only header, written by protobuf under tag 1.
 */
using ProtoBuf;

namespace ServiceBroker.Infrastructure.Interfaces
{
    [ProtoContract]
    public interface IServerMessagePayload
    {
        [ProtoMember(1)]
        IServerMessagePayloadHeader Header { get; }
    }
}
