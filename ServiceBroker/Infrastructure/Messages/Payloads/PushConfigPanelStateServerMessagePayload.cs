/*
 * Payload of the PushConfigPanelState message type: a panel account, its push-config state as an
 * integer and a configuration set id.
 */
using ServiceBroker.Infrastructure.Interfaces.Payloads;

namespace ServiceBroker.Infrastructure.Messages.Payloads
{
    public class PushConfigPanelStateServerMessagePayload : ServerMessagePayloadBase, IPushConfigPanelStateServerMessagePayload
    {
        public string PanelAccount { get; set; }

        public int PushConfigState { get; set; }

        public int ConfigurationSetId { get; set; }
    }
}
