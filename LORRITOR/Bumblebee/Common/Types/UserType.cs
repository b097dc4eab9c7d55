/*
 * Serializable user kinds with explicit codes 0x01 to 0x05; NoChange is zero, which is also every
 * UserType variable's default.
 */
using System.Runtime.Serialization;

namespace LORRITOR.Bumblebee.Common.Types
{
    [DataContract]
    public enum UserType
    {
        [EnumMember]
        NoChange = 0x00,
        [EnumMember]
        Master = 0x01,
        [EnumMember]
        Standard = 0x02,
        [EnumMember]
        AccessOnly = 0x03,
        [EnumMember]
        PerimetralOnly = 0x04,
        [EnumMember]
        FullArmOnly = 0x05
    }
}
