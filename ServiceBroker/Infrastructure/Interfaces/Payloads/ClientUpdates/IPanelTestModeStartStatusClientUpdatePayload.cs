/*
 * Protobuf contract for the panel's test-mode start status that adds a start trigger and a time
 * limit to the base client-update payload.
 */
using ProtoBuf;

namespace ServiceBroker.Infrastructure.Interfaces.Payloads.ClientUpdates;

[ProtoContract]
public interface IPanelTestModeStartStatusClientUpdatePayload : IClientUpdatesPayloadBase
{
    [ProtoMember(20, IsRequired = false)]
    public int StartTrigger { get; set; }
    [ProtoMember(21, IsRequired = false)]
    public int TimeLimit { get; set; }
}
