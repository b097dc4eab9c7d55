/*
 * Carries one byte array as a payload of the AdlAlertByte message type.
 */
using ServiceBroker.Infrastructure.Interfaces.Payloads;

namespace ServiceBroker.Infrastructure.Messages.Payloads
{
    public class AlertByteServerMessagePayload : ServerMessagePayloadBase, IAlertByteServerMessagePayload
    {
        public byte[] Data { get; set; }
    }
}
