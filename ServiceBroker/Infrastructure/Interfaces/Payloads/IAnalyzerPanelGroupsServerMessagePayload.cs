/*
 * Payload describing a panel id range from StartPanelId to EndPanelId and an activity id range,
 * plus a task Guid and a process id, under protobuf tags 10 to 15.
 */
using System;
using ProtoBuf;

namespace ServiceBroker.Infrastructure.Interfaces.Payloads;

[ProtoContract]
public interface IAnalyzerPanelGroupsServerMessagePayload : IServerMessagePayload
{
    [ProtoMember(10)]
    int StartPanelId { get; set; }

    [ProtoMember(11)]
    int EndPanelId { get; set; }

    [ProtoMember(12)]
    int StartActivityId { get; set; }

    [ProtoMember(13)]
    int EndActivityId { get; set; }

    [ProtoMember(14)]
    Guid TaskId { get; set; }

    [ProtoMember(15)]
    int ProcessId { get; set; }
}
