/*
 * Payload of the PostponedEvent message type: one device's event on a panel, with its creation
 * time, event type, message text and a long sequence number.
 */
using ServiceBroker.Infrastructure.Interfaces.Payloads;
using System;
using WeR.Infrastructure.Enums.AdlEventModel;

namespace ServiceBroker.Infrastructure.Messages.Payloads
{
    public class PostponedServerMessagePayload : ServerMessagePayloadBase, IPostponedServerMessagePayload
    {
        public int DeviceId { get; set; }

        public int PanelId { get; set; }

        public DateTime CreateDate { get; set; }

        public EHCP_EVENT EventType { get; set; }

        public string OriginalMsg { get; set; }

        public long Sequence { get; set; }
    }
}
