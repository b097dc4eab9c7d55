/*
 * Push notification payload for a panel id range with a PushTypes value and an application id
 * under tags 11 to 14, the same tags as the feedback payload, but with range ends that are plain
 * ints here.
 */
using ProtoBuf;
using WeR.Infrastructure.Entites;

namespace ServiceBroker.Infrastructure.Interfaces.Payloads
{
    [ProtoContract]
    public interface IPushNotificationPanelGroupsServerMessagePayload : IServerMessagePayload
    {
        [ProtoMember(11)]
        int StartPanelId { get; set; }
        [ProtoMember(12)]
        int EndPanelId { get; set; }

        [ProtoMember(13)]
        PushTypes PushType { get; set; }

        [ProtoMember(14)]
        string ApplicationId { get; set; }
    }
}
