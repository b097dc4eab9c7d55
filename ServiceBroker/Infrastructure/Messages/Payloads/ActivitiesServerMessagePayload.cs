/*
 * Payload of the AdlActivities message type: a panel's id and serial with its activity list, which
 * starts empty and, having no setter, is filled by adding entries.
 */
using System.Collections.Generic;
using ServiceBroker.Infrastructure.Interfaces.Payloads;

namespace ServiceBroker.Infrastructure.Messages.Payloads
{
    public class ActivitiesServerMessagePayload : ServerMessagePayloadBase, IActivitiesServerMessagePayload
    {
        public int PanelId { get; set; }

        public string PanelSerial { get; set; }

        public List<IActivitiesServerMessagePayloadSingleActivity> Activities { get; } = new List<IActivitiesServerMessagePayloadSingleActivity>();
    }
}
