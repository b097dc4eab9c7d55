/*
 * Carries the text of one message as a payload of the PersMessage type.
 */
using ServiceBroker.Infrastructure.Interfaces.Payloads;

namespace ServiceBroker.Infrastructure.Messages.Payloads
{
    public class PersMessageServerMessagePayload : ServerMessagePayloadBase, IPersMessageServerMessagePayload
    {
        public string OriginalMessage { get; set; }
    }
}
