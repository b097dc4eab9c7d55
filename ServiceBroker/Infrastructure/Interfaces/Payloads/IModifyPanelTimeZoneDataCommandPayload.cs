/*
 * Panel command payload that adds a PanelTimeZoneData and an integer change interval under
 * protobuf tags 21 and 22, above the base command's tags 10 to 12.
 */
using ProtoBuf;
using WeR.Infrastructure.Entites;

namespace ServiceBroker.Infrastructure.Interfaces.Payloads
{
    [ProtoContract]
    public interface IModifyPanelTimeZoneDataCommandPayload : IPanelCommandMessagePayload
    {
        [ProtoMember(21)]
        PanelTimeZoneData TimeZone { get; set; }

        [ProtoMember(22)]
        int PanelTimeZoneChangeInterval { get; set; }
    }
}
