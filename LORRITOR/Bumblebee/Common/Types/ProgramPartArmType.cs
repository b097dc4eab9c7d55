/*
 * Partial-arm selections; 0 means no change, and NoPart sits at 9.
 */
using System.Runtime.Serialization;

namespace LORRITOR.Bumblebee.Common.Types
{
    [DataContract]
    public enum ProgramPartArmType
    {
        [EnumMember]
        NoChange = 0x00,

        [EnumMember]
        Part1 = 0x01,

        [EnumMember]
        Part2 = 0x02,

        [EnumMember]
        Part1_2 = 0x03,

        [EnumMember]
        Part3 = 0x04,

        /// <summary>
        /// These values are not bit flags: combining Part1_2 and Part3 bitwise gives 7, not this 5.
        /// </summary>
        [EnumMember]
        Part1_2_3 = 0x05,

        [EnumMember]
        Part2_3 = 0x06,

        [EnumMember]
        NoPart = 0x09
    }
}
