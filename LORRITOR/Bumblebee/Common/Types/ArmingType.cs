/*
 * Data-contract enum of arming modes numbered 1 to 8: five arming modes, then a general disarm, a
 * perimeter disarm and an annex disarm. Zero has no name.
 */
using System.Runtime.Serialization;

namespace LORRITOR.Bumblebee.Common.Types
{
    [DataContract]
    public enum ArmingType
    {
        [EnumMember]
        FullArm = 1,

        [EnumMember]
        PartArmDay = 2,

        [EnumMember]
        PartArmNight = 3,

        [EnumMember]
        PerimeterArm = 4,

        [EnumMember]
        AnnexArm = 5,

        [EnumMember]
        Disarm = 6,

        [EnumMember]
        PerimeterDisarm = 7,

        [EnumMember]
        AnnexDisarm = 8
    }
}
