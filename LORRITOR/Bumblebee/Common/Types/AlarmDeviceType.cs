/*
 * Data-contract enum of alarm kinds numbered 0 to 7. Zero means no alarm, and 7 covers any other
 * kind.
 */
using System.Runtime.Serialization;

namespace LORRITOR.Bumblebee.Common.Types
{
    [DataContract]
    public enum AlarmDeviceType
    {
        [EnumMember]
        NoAlarm = 0,

        [EnumMember]
        IntrusionAlarm = 1,

        [EnumMember]
        FireAlarm = 2,

        [EnumMember]
        WaterAlarm = 3,

        [EnumMember]
        GasAlarm = 4,

        [EnumMember]
        PanicAlarm = 5,

        [EnumMember]
        HazardAlarm = 6,

        [EnumMember]
        OtherAlarm = 7
    }
}
