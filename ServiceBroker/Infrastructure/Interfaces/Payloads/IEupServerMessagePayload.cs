/*
 * Base for the Eup payloads, adding a panel id under protobuf tag 12.
 */
using ProtoBuf;

namespace ServiceBroker.Infrastructure.Interfaces.Payloads
{
    [ProtoContract]
    public interface IEupServerMessagePayload : IServerMessagePayload
    {
        [ProtoMember(12)]
        int PanelId { get; set; }
    }
}
