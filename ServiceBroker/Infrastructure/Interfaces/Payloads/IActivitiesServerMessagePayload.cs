/*
 * Payload for one panel, carrying its id, its serial and a list of activities under protobuf tags
 * 10 to 12.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace ServiceBroker.Infrastructure.Interfaces.Payloads;

[ProtoContract]
public interface IActivitiesServerMessagePayload : IServerMessagePayload
{
    [ProtoMember(10)] int PanelId { get; set; }
    [ProtoMember(11)] string PanelSerial { get; set; }
    /// <summary>
    /// Get-only, so callers fill the list the implementation supplies rather than replacing it.
    /// </summary>
    [ProtoMember(12)] List<IActivitiesServerMessagePayloadSingleActivity> Activities { get; }
}
