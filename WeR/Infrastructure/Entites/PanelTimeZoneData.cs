using System;
using ProtoBuf;

namespace WeR.Infrastructure.Entites
{
    /// <summary>
    /// A panel's time zone: offsets in minutes, the daylight-saving period and its next switch.
    /// </summary>
    [ProtoContract]
    public class PanelTimeZoneData
    {
        [ProtoMember(1)]
        public int Id { get; set; }

        [ProtoMember(2)]
        public string Name { get; set; }

        [ProtoMember(3)]
        public int DayLightSavingOffSet { get; set; }

        [ProtoMember(4)]
        public int TimeZoneOffSet { get; set; }

        [ProtoMember(5)]
        public DateTime StartDayLightSaving { get; set; }

        [ProtoMember(6)]
        public DateTime EndDayLightSaving { get; set; }

        [ProtoMember(7)]
        public DateTime SwitchDate { get; set; }

        [ProtoMember(8)]
        public TimeZoneOperationType OperationType { get; set; }
    }
}
