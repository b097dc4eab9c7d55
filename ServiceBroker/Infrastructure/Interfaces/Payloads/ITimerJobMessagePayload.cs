/*
 * Holds the panel group type enum and a timer job payload that adds a JobIdentifier string under
 * tag 11.
 */
using ProtoBuf;

namespace ServiceBroker.Infrastructure.Interfaces.Payloads;

public enum PanelGroupsPayloadTypesEnum
{
    Panel,
    PairedDevice
}

public interface ITimerJobMessagePayload : IServerMessagePayload
{
    [ProtoMember(11)]
    string JobIdentifier { set; get; }
}
