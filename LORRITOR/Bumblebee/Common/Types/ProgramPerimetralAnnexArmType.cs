/*
 * Chooses annex arming (1) or perimetral arming (2), with NoUse at 9; 0 has no member.
 */
using System.Runtime.Serialization;

namespace LORRITOR.Bumblebee.Common.Types
{
    [DataContract]
    public enum ProgramPerimetralAnnexArmType
    {
        [EnumMember]
        Annex = 0x01,

        [EnumMember]
        Perimetral = 0x02,

        [EnumMember]
        NoUse = 0x09
    }
}
