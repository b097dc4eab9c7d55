/*
 * Full-arm setting: 0 means no change, 1 means not full and 2 means full.
 */
using System.Runtime.Serialization;

namespace LORRITOR.Bumblebee.Common.Types
{
    [DataContract]
    public enum ProgramFullArmType
    {
        [EnumMember]
        NoChange = 0x0,

        [EnumMember]
        NoFull = 0x1,

        [EnumMember]
        Full = 0x2
    }
}
