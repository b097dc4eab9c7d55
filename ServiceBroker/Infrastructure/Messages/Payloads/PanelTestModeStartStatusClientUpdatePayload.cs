/*
 * Client update of the PanelTestModeStartStatus type: the panel, its start trigger and its time
 * limit, as integers.
 */
using ServiceBroker.Infrastructure.Interfaces.Payloads.ClientUpdates;

namespace ServiceBroker.Infrastructure.Messages.Payloads
{
    public class PanelTestModeStartStatusClientUpdatePayload : ServerMessagePayloadBase, IPanelTestModeStartStatusClientUpdatePayload
    {
        public int PanelId { get; set; }

        public int StartTrigger { get; set; }

        public int TimeLimit { get; set; }
    }
}
