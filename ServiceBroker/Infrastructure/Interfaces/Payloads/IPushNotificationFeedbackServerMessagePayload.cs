/*
 * Push notification feedback payload with an optional panel id range, a PushTypes value and an
 * application id under protobuf tags 11 to 14. Both range ends are nullable, so a message may
 * carry no range at all.
 */
using ProtoBuf;
using WeR.Infrastructure.Entites;

namespace ServiceBroker.Infrastructure.Interfaces.Payloads
{
    [ProtoContract]
    public interface IPushNotificationFeedbackServerMessagePayload : IServerMessagePayload
    {
        #region Panel
        [ProtoMember(11)]
        int? StartPanelId { get; set; }
        [ProtoMember(12)]
        int? EndPanelId { get; set; }
        #endregion

        [ProtoMember(13)]
        PushTypes PushType { get; set; }

        [ProtoMember(14)]
        string ApplicationId { get; set; }
    }
}
