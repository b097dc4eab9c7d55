/*
 * Video alert payload with account, event id, panel time, description, device and panel types,
 * event message text, original message and an optional device id under protobuf tags 10 to 18.
 */
using System;
using ProtoBuf;


namespace ServiceBroker.Infrastructure.Interfaces.Payloads
{
    [ProtoContract]
    public interface IAlertVideoServerMessagePayload : IServerMessagePayload
    {
        /// <summary>
        /// Account is a string here, while the command payloads carry a panel account as an int or
        /// a string.
        /// </summary>
        [ProtoMember(10)]
        String Account { get; set; }

        [ProtoMember(11)]
        int EventId { get; set; }

        [ProtoMember(12)]
        DateTime PanelDateTime { get; set; }

        [ProtoMember(13)]
        String Description { get; set; }

        [ProtoMember(14)]
        String DeviceType { get; set; }

        [ProtoMember(15)]
        String EventsMessage { get; set; }
        [ProtoMember(16)]
        String OriginalMessage { get; set; }

        [ProtoMember(17)]
        String PanelType { get; set; }

        /// <summary>
        /// Nullable, so a video event need not name a device.
        /// </summary>
        [ProtoMember(18)]
        int? DeviceId { get; set; }

    }
}
