/*
 * Notification payload with CpId, alert group and sub types, alert time, device label, severity, a
 * generic parameter, a database alert id and the notification type under protobuf tags 10 to 18.
 * The AlertMsg object is ProtoIgnore, so only SerializedAlertMsg under tag 19 crosses the wire and
 * a receiver has to rebuild the object from that string. Unlike IAlertServerMessagePayload, the
 * group and sub types are typed enums rather than ints.
 */
using ProtoBuf;
using System;
using WeR.Infrastructure.Enums.AdlEventModel;
using WeR.Infrastructure.Interfaces.AdlEventModel;

namespace ServiceBroker.Infrastructure.Interfaces.Payloads
{
    [ProtoContract]
    public interface INotificationMessagePayload : IServerMessagePayload
    {
        [ProtoMember(10)]
        int CpId { get; set; }

        [ProtoMember(11)]
        eAlertGroupType AlrtGroupType { get; set; }
        
        [ProtoMember(12)]
        E_AlertType AlrtSubType { get; set; }

        [ProtoMember(13)]
        DateTime AlertDateTime { get; set; }
        
        [ProtoMember(14)]
        String DeviceLabel { get; set; } 

        [ProtoMember(15)]
        String Severity { get; set; }

        [ProtoMember(16)]
        string GenericParam { get; set; }

        [ProtoMember(17)]
        int AlertIdDb { get; set; }

        [ProtoMember(18)]
        NotificationTypes NotificationType { get; set; }

        /// <summary>
        /// Disposed in the Consumer
        /// </summary>
        [ProtoIgnore]
        IAlertMsg AlertMsg { get; set; }

        [ProtoMember(19)]
        string SerializedAlertMsg { get; set; }
    }
}
