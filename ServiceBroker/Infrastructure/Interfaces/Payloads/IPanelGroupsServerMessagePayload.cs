/*
 * Payload for a panel id range with a panel count and a group type, Panel or PairedDevice, under
 * protobuf tags 10 to 13.
 */
using ProtoBuf;

namespace ServiceBroker.Infrastructure.Interfaces.Payloads
{
    [ProtoContract]
    public interface IPanelGroupsServerMessagePayload : IServerMessagePayload
    {

        [ProtoMember(10)]
        int StartPanelId { get; set; }
        [ProtoMember(11)]
        int EndPanelId { get; set; }
        [ProtoMember(12)]
        int PanelsCount { get; set; }

        [ProtoMember(13)]
        PanelGroupsPayloadTypesEnum GroupType { get; set; }
    }
}
