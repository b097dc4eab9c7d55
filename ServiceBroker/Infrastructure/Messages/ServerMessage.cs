/*
 * Wraps a payload in a header and converts the pair to and from bytes with the shared model in
 * ServerMessagePayloadTypes, which knows every payload class.
 */
using System;
using System.IO;
using ProtoBuf;
using ServiceBroker.Infrastructure.Enums;
using ServiceBroker.Infrastructure.Interfaces;

namespace ServiceBroker.Infrastructure.Messages
{
    /// <summary>
    /// The envelope published to the broker: header as field 1, payload as field 2, in protobuf.
    /// </summary>
    [ProtoContract]
    public class ServerMessage : IServerMessage
    {
        public ServerMessage()
        {
        }

        /// <summary>
        /// A new message gets version 1.0 and a fresh Guid; the payload's own header, with its
        /// message type, is left as it was built.
        /// </summary>
        public ServerMessage(IServerMessagePayload payload)
        {
            Header = new ServerMessageHeader { Version = new Version(1, 0), Id = Guid.NewGuid() };
            Payload = payload;
        }

        [ProtoMember(1)]
        public IServerMessgeHeader Header { get; set; }

        [ProtoMember(2)]
        public IServerMessagePayload Payload { get; private set; }

        /// <summary>
        /// Throws if Payload is null, as on an instance made with the parameterless constructor and
        /// never filled.
        /// </summary>
        public ServerMessageTypes MessageType => Payload.Header.MessageType;

        public byte[] Serialize()
        {
            using var stream = new MemoryStream();
            ServerMessagePayloadTypes.Model.Serialize(stream, this);
            return stream.ToArray();
        }

        public static ServerMessage Deserialize(byte[] data)
        {
            using var stream = new MemoryStream(data);
            return (ServerMessage)ServerMessagePayloadTypes.Model.Deserialize(stream, null, typeof(ServerMessage));
        }
    }
}
