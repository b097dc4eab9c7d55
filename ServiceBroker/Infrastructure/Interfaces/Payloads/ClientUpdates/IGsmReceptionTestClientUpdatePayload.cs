/*
 * Protobuf contract for a GSM reception test result that adds a test sequence id and an RSSI level
 * to the base payload.
 */
using ProtoBuf;

namespace ServiceBroker.Infrastructure.Interfaces.Payloads.ClientUpdates;

[ProtoContract]
public interface IGsmReceptionTestClientUpdatePayload : IClientUpdatesPayloadBase
{
    [ProtoMember(20, IsRequired = false)]
    public uint TestSequenceId { get; set; }
    [ProtoMember(21, IsRequired = false)]
    public int RssiLevel { get; set; }
}
