/*
 * A server message made of a header and a payload, which protobuf-net writes under tags 1 and 2,
 * plus a message type and a Serialize method that produces bytes.
 */
using ProtoBuf;
using ServiceBroker.Infrastructure.Enums;

namespace ServiceBroker.Infrastructure.Interfaces
{
    [ProtoContract]
    public interface IServerMessage
    {
        [ProtoMember(1)]
        IServerMessgeHeader Header { get; set; }

        /// <summary>
        /// MessageType has no ProtoMember, so it is not written to the wire.
        /// </summary>
        ServerMessageTypes MessageType { get; }

        [ProtoMember(2)]
        IServerMessagePayload Payload { get; }

        byte[] Serialize();
    }
}
