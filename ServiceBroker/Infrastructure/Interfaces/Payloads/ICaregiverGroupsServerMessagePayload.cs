/*
 * Payload for a caregiver id range from StartCaregiverId to EndCaregiverId, with a task Guid and a
 * process id under protobuf tags 10 to 13, matching in shape the push config panel group payload.
 */
using System;
using ProtoBuf;

namespace ServiceBroker.Infrastructure.Interfaces.Payloads
{
    [ProtoContract]
    public interface ICaregiverGroupsServerMessagePayload : IServerMessagePayload
    {
        [ProtoMember(10)]
        int StartCaregiverId { get; set; }

        [ProtoMember(11)]
        int EndCaregiverId { get; set; }

        [ProtoMember(12)]
        Guid TaskId { get; set; }

        [ProtoMember(13)]
        int ProcessId { get; set; }
    }
}
