/*
 * Payload of the PushConfigPanelFileGeneration message type, naming only the account concerned.
 */
using ServiceBroker.Infrastructure.Interfaces.Payloads;

namespace ServiceBroker.Infrastructure.Messages.Payloads
{
    public class PushConfigFileGenerationServerMessagePayload : ServerMessagePayloadBase, IPushConfigFileGenerationServerMessagePayload
    {
        public string AccountIdentifier { get; set; }
    }
}
