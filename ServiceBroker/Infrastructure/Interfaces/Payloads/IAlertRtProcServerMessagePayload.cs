/*
 * Alert payload with panel and device ids, event and log times, a type string, state, original
 * message text and five optional integer parameters under protobuf tags 10 to 21. The health care
 * message object is ProtoIgnore, so only its string form under tag 22 crosses the wire, and a
 * receiver has to rebuild any object from that string.
 */
using ProtoBuf;
using System;
using WeR.Infrastructure.Interfaces.AdlEventModel;

namespace ServiceBroker.Infrastructure.Interfaces.Payloads
{
    [ProtoContract]
    public interface IAlertRtProcServerMessagePayload : IServerMessagePayload
    {
        [ProtoMember(10)]
        int iCpId { get; set; }

        [ProtoMember(11)]
        int iDevId { get; set; }

        [ProtoMember(12)]
        DateTime dTime { get; set; }

        [ProtoMember(13)]
        DateTime dLogTime { get; set; }

        [ProtoMember(14)]
        String iType { get; set; }

        [ProtoMember(15)]
        int iState { get; set; }

        [ProtoMember(16)]
        String originalMsg { get; set; }

        /// <summary>
        /// iParam1 to iParam5 are nullable, so each can be absent rather than 0.
        /// </summary>
        [ProtoMember(17)]
        int? iParam1 { get; set; }

        [ProtoMember(18)]
        int? iParam2 { get; set; }

        [ProtoMember(19)]
        int? iParam3 { get; set; }

        [ProtoMember(20)]
        int? iParam4 { get; set; }

        [ProtoMember(21)]
        int? iParam5 { get; set; }
        
        /// <summary>
        /// Disposed in the Consumer
        /// </summary>
        [ProtoIgnore]
        IAlertMsg? HealthCareEventsMessage { get; set; }

        /// <summary>
        /// Nullable string; when null, protobuf writes nothing for tag 22.
        /// </summary>
        [ProtoMember(22)]
        public string? SerializedHealthCareEventsMessage { get; set; }

    }
}
