/*
 * Carries one byte array as a payload of the AdlActivitiesByte message type.
 */
using ServiceBroker.Infrastructure.Interfaces.Payloads;

namespace ServiceBroker.Infrastructure.Messages.Payloads
{
    public class ActivitiesByteServerMessagePayload : ServerMessagePayloadBase, IActivitiesByteServerMessagePayload
    {
        public byte[] Data { get; set; }
    }
}
