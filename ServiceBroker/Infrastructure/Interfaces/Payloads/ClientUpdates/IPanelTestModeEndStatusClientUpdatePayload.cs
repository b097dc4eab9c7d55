using ProtoBuf;

namespace ServiceBroker.Infrastructure.Interfaces.Payloads.ClientUpdates;

/// <summary>
/// Tells clients that a panel's test mode ended.
/// </summary>
[ProtoContract]
public interface IPanelTestModeEndStatusClientUpdatePayload : IClientUpdatesPayloadBase
{
}
