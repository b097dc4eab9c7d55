/*
 * GSM clock sync switch: Enable is 1 and Disable is 2; 0 has no member.
 */
using System.Runtime.Serialization;

namespace LORRITOR.Bumblebee.Common.Types
{ 
    [DataContract]
    public enum SynchronizeClockForGsmType
    {
        [EnumMember]
        Enable = 0x01,

        [EnumMember]
        Disable = 0x02
    }
}
