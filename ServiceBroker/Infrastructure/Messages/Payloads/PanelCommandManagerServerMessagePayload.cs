/*
 * Payload of the PanelCommandManager message type: a batch, a process job and the ids of the
 * panels involved, which start as an empty list.
 */
using ServiceBroker.Infrastructure.Interfaces.Payloads;
using System;
using System.Collections.Generic;

namespace ServiceBroker.Infrastructure.Messages.Payloads
{
    public class PanelCommandManagerServerMessagePayload : ServerMessagePayloadBase, IPanelCommandManagerServerMessagePayload
    {
        public Guid BatchId { get; set; }

        public List<int> PanelIds { get; set; } = new List<int>();

        public Guid ProcessJobId { get; set; }
    }
}
