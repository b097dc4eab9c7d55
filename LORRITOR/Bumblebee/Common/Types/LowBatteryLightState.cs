/*
 * Low-battery light state; Active is 0, so an unset value reads as Active.
 */
using System.Runtime.Serialization;

namespace LORRITOR.Bumblebee.Common.Types
{
    [DataContract]
    public enum LowBatteryLightState
    {
        [EnumMember]
        Active = 0x00,

        [EnumMember]
        DeActivate = 0x01
    }
}
