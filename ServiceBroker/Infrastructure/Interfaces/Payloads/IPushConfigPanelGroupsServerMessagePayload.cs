/*
 * Payload for a panel id range with a task Guid, a process id and a PanelServicePackages value
 * under protobuf tags 10 to 14. Its tags 10 to 13 match the caregiver group payload in shape.
 */
using LORRITOR.Zeus.Core.Model.Enums;
using ProtoBuf;
using System;

namespace ServiceBroker.Infrastructure.Interfaces.Payloads
{
    [ProtoContract]
    public interface IPushConfigPanelGroupsServerMessagePayload : IServerMessagePayload
    {
        [ProtoMember(10)]
        int StartPanelId { get; set; }

        [ProtoMember(11)]
        int EndPanelId { get; set; }

        [ProtoMember(12)]
        Guid TaskId { get; set; }

        [ProtoMember(13)]
        int ProcessId { get; set; }

        [ProtoMember(14)]
        PanelServicePackages PanelServicePackage { get; set; }
    }
}
