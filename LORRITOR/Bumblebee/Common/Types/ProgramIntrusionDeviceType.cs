/*
 * Zone mode to program: 0 leaves the mode unchanged and 1 to 4 pick a mode. WalkThrough is 4 here
 * but 3 in SecurityMode.
 */
using System.Runtime.Serialization;

namespace LORRITOR.Bumblebee.Common.Types
{
    [DataContract]
    public enum ProgramIntrusionDeviceType
    {
        [EnumMember]
        NoChange = 0x00,

        [EnumMember]
        Immediate = 0x01,

        [EnumMember]
        EntryExit = 0x02,

        [EnumMember]
        TwentyFourHours = 0x03,

        [EnumMember]
        WalkThrough = 0x04
    }
}
