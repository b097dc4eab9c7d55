/*
 * Client update of the PanelTestModeEndStatus type, naming only the panel concerned.
 */
using ServiceBroker.Infrastructure.Interfaces.Payloads.ClientUpdates;

namespace ServiceBroker.Infrastructure.Messages.Payloads
{
    public class PanelTestModeEndStatusClientUpdatePayload : ServerMessagePayloadBase, IPanelTestModeEndStatusClientUpdatePayload
    {
        public int PanelId { get; set; }
    }
}
