/*
 * Base for panel command payloads: panel id, panel account as a string and a PanelCommandTypes
 * value under protobuf tags 10 to 12, with the time zone command adding its fields from tag 21.
 */
using ProtoBuf;
using ServiceBroker.Infrastructure.Enums;

namespace ServiceBroker.Infrastructure.Interfaces.Payloads
{
    [ProtoContract]
    public interface IPanelCommandMessagePayload : IServerMessagePayload
    {
        [ProtoMember(10)]
        int PanelId { get; set; }

        [ProtoMember(11)]
        string PanelAccount { get; set; }

        [ProtoMember(12)]
        PanelCommandTypes PanelCommandType { get; set; }
       
    }
}
