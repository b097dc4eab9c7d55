/*
 * Payload registered under the PanelCommands message type: a time-zone change for one panel, given
 * by id and account, with the command type and a change interval.
 */
using ServiceBroker.Infrastructure.Enums;
using ServiceBroker.Infrastructure.Interfaces.Payloads;
using WeR.Infrastructure.Entites;

namespace ServiceBroker.Infrastructure.Messages.Payloads
{
    public class ModifyPanelTimeZoneDataCommandPayload : ServerMessagePayloadBase, IModifyPanelTimeZoneDataCommandPayload
    {
        public int PanelId { get; set; }

        public string PanelAccount { get; set; }

        public PanelCommandTypes PanelCommandType { get; set; }

        public PanelTimeZoneData TimeZone { get; set; }

        public int PanelTimeZoneChangeInterval { get; set; }
    }
}
