/*
 * Sensitivity levels run from Low at 1 to High at 4, rising with the number; 0 has no member.
 */
using System.Runtime.Serialization;

namespace LORRITOR.Bumblebee.Common.Types
{
    [DataContract]
    public enum PerimetralDeviceSensitivityType
    {
        [EnumMember]
        Low = 0x01,

        [EnumMember]
        Med = 0x02,

        [EnumMember]
        HighMed = 0x03,

        [EnumMember]
        High = 0x04
    }
}
