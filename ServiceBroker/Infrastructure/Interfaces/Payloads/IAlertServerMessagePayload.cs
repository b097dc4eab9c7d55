/*
 * Alert payload holding panel id, alert group and sub types, text, state, date, device label and
 * room, sSvrt, sMsgPrm, delivery flags, sAlrtInfo, device family, a generic parameter and four
 * timestamps under protobuf tags 10 to 29. Tags 10 to 25 match IAlertManualMessagePayload field
 * for field, while the timestamps here use 26 to 29.
 */
using System;
using ProtoBuf;


namespace ServiceBroker.Infrastructure.Interfaces.Payloads
{
    [ProtoContract]
    public interface IAlertServerMessagePayload : IServerMessagePayload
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
        /// Plain bools, so an unset flag reads back as false.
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

        /// <summary>
        /// Panel and server times are four separate fields, so converting between local and UTC is
        /// left to whoever fills them.
        /// </summary>
        [ProtoMember(26)]
        DateTime PanelUtcTime { get; set; }

        [ProtoMember(27)]
        DateTime PanelTime { get; set; }

        [ProtoMember(28)]
        DateTime ServerTime { get; set; }
        
        [ProtoMember(29)]
        DateTime ServerUtcTime { get; set; }

    }
}
