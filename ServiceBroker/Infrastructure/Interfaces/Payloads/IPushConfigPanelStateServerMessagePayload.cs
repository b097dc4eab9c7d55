/*
 * Payload giving a panel account's push config state as an int, with a configuration set id, under
 * protobuf tags 11 to 13.
 */
using ProtoBuf;

namespace ServiceBroker.Infrastructure.Interfaces.Payloads
{
    [ProtoContract]
    public interface IPushConfigPanelStateServerMessagePayload : IServerMessagePayload
    {
        [ProtoMember(11)]
        string PanelAccount { get; set; }

        [ProtoMember(12)]
        int PushConfigState { get; set; }

        [ProtoMember(13)]
        int ConfigurationSetId { get; set; }
    }
}
