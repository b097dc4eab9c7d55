/*
 * Protobuf contract for a device detection test result that extends the client-update base payload
 * with the test sequence, device, activity, tamper, battery and RF readings.
 */
using WeR.Infrastructure.Enums;
using ProtoBuf;

namespace ServiceBroker.Infrastructure.Interfaces.Payloads.ClientUpdates;

[ProtoContract]
public interface IDeviceDetectionTestResultClientUpdatePayload : IClientUpdatesPayloadBase
{
    /// <summary>
    /// Tags 20 to 25 identify these members on the wire, so renumbering them stops existing
    /// serialized data from reading correctly.
    /// </summary>
    [ProtoMember(20, IsRequired = false)]
    public uint TestSequenceId { get; set; }
    [ProtoMember(21, IsRequired = false)]
    public int DeviceId { get; set; }
    [ProtoMember(22, IsRequired = false)]
    public string ActivityType { get; set; }
    [ProtoMember(23, IsRequired = false)]
    public bool IsTampered { get; set; }
    [ProtoMember(24, IsRequired = false)]
    public BatteryStatus IsBatteryLow { get; set; }
    [ProtoMember(25, IsRequired = false)]
    public int RfLevel { get; set; }
}
