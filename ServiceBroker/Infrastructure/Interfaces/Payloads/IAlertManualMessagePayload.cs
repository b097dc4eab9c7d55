/*
 * Alert payload holding ids, alert group and sub types, text, state, date, device label and room,
 * delivery flags, free-form strings, device family and four timestamps under protobuf tags 10 to
 * 32. Its tags 10 to 25 carry the same fields as IAlertServerMessagePayload, but here 26 to 28
 * hold param1, param2 and installId and the timestamps sit at 29 to 32, so tags 26 onward mean
 * different things in the two contracts.
 */
using ProtoBuf;
using System;

namespace ServiceBroker.Infrastructure.Interfaces.Payloads
{
    [ProtoContract]
    public interface IAlertManualMessagePayload : IServerMessagePayload
    {
        [ProtoMember(10)]
         int iCpId { get; set; }

        [ProtoMember(11)]
        int eAlrtGroupType { get; set; }

        [ProtoMember(12)]
         int eAlrtSubType { get; set; }

        [ProtoMember(13)]
         String sAlertTxt { get; set; }

        [ProtoMember(14)]
         int iAlertState { get; set; }

        [ProtoMember(15)]
         DateTime dAlrtDt { get; set; }


        [ProtoMember(16)]
         String sDeviceLabel { get; set; }


        [ProtoMember(17)]
         int iDvRoomId { get; set; }

        [ProtoMember(18)]
         String sSvrt { get; set; }

        [ProtoMember(19)]
         String sMsgPrm { get; set; }

        /// <summary>
        /// bSendSms, bSendMail and bSetBypass are plain bools, so a flag never set reads back as
        /// false.
        /// </summary>
        [ProtoMember(20)]
         bool bSendSms { get; set; }

        [ProtoMember(21)]
         bool bSendMail { get; set; }

        [ProtoMember(22)]
         bool bSetBypass { get; set; }

        [ProtoMember(23)]
         String sAlrtInfo { get; set; }

        [ProtoMember(24)]
         int deviceFamily { get; set; }

        [ProtoMember(25)]
         string genericParam { get; set; }

        [ProtoMember(26)]
         string param1 { get; set; }

        [ProtoMember(27)]
         string param2 { get; set; }

        [ProtoMember(28)]
         int installId { get; set; }

        /// <summary>
        /// Panel and server clocks are kept as separate local and UTC fields; nothing here derives
        /// one from another.
        /// </summary>
        [ProtoMember(29)]
        DateTime PanelUtcTime { get; set; }

        [ProtoMember(30)]
        DateTime PanelTime { get; set; }

        [ProtoMember(31)]
        DateTime ServerTime { get; set; }

        [ProtoMember(32)]
        DateTime ServerUtcTime { get; set; }     
    }
}
