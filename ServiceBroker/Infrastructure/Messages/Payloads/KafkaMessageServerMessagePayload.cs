/*
 * Carries the text of one message as a payload of the KafkaMessage type.
 */
using ServiceBroker.Infrastructure.Interfaces.Payloads;

namespace ServiceBroker.Infrastructure.Messages.Payloads
{
    public class KafkaMessageServerMessagePayload : ServerMessagePayloadBase, IKafkaMessageServerMessagePayload
    {
        public string OriginalMessage { get; set; }
    }
}
