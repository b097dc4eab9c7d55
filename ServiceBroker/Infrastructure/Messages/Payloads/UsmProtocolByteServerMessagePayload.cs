/*
 * Carries one byte array as a payload of the Usm message type.
 */
using ServiceBroker.Infrastructure.Interfaces.Payloads;

namespace ServiceBroker.Infrastructure.Messages.Payloads
{
    public class UsmProtocolByteServerMessagePayload : ServerMessagePayloadBase, IUsmProtocolByteServerMessagePayload
    {
        public byte[] Data { get; set; }
    }
}
