/*
 * Payload of the EupInternalSubscriberManager message type: panel, account, event code, an
 * identifier and a text Data, with HasSerializedData as a separate flag the sender sets.
 */
using ServiceBroker.Infrastructure.Interfaces.Payloads;

namespace ServiceBroker.Infrastructure.Messages.Payloads
{
    public class EupSubscriberManagerInternalServerMessagePayload : ServerMessagePayloadBase, IEupSubscriberManagerInternalServerMessagePayload
    {
        public int PanelId { get; set; }

        public string Identifier { get; set; }

        public string Data { get; set; }

        public bool HasSerializedData { get; set; }

        public string EventCode { get; set; }

        public int AccountId { get; set; }
    }
}
