/*
 * Client update of the GsmReception type: a panel's RssiLevel reported within one test sequence.
 */
using ServiceBroker.Infrastructure.Interfaces.Payloads.ClientUpdates;

namespace ServiceBroker.Infrastructure.Messages.Payloads
{
    public class GsmReceptionTestClientUpdatePayload : ServerMessagePayloadBase, IGsmReceptionTestClientUpdatePayload
    {
        public int PanelId { get; set; }

        public uint TestSequenceId { get; set; }

        public int RssiLevel { get; set; }
    }
}
