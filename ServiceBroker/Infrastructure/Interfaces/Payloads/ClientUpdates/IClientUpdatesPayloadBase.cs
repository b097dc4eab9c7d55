/*
 * Base for client update payloads, adding a panel id under protobuf tag 12.
 */
using ProtoBuf;

namespace ServiceBroker.Infrastructure.Interfaces.Payloads.ClientUpdates;

[ProtoContract]
public interface IClientUpdatesPayloadBase : IServerMessagePayload
{
    [ProtoMember(12)]
    int PanelId { get; set; }
}
