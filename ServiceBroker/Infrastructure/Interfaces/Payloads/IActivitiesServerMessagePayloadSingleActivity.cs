/*
 * One activity entry for an activities payload, with order, date, device type, SigId, temperature
 * and panel device id under protobuf tags 20 to 25.
 */
using System;
using ProtoBuf;

namespace ServiceBroker.Infrastructure.Interfaces.Payloads;

[ProtoContract]
public interface IActivitiesServerMessagePayloadSingleActivity
{
    [ProtoMember(20)] int Order { get; set; }
    /// <summary>
    /// Nullable, so an entry may carry no date.
    /// </summary>
    [ProtoMember(21)] public DateTime? ActivityDate { get; set; }
    [ProtoMember(22)] public int DeviceTypeId { get; set; }
    [ProtoMember(23)] public int SigId { get; set; }
    [ProtoMember(24)] public int Temperature { get; set; }
    [ProtoMember(25)] public int PanelDeviceId { get; set; }
}
