/*
 * Carries one byte array as a payload of the PanelInformationRecords message type.
 */
using ServiceBroker.Infrastructure.Interfaces.Payloads;

namespace ServiceBroker.Infrastructure.Messages.Payloads
{
    public class PanelInformationRecordsByteServerMessagePayload : ServerMessagePayloadBase, IPanelInformationRecordsByteServerMessagePayload
    {
        public byte[] Data { get; set; }
    }
}
