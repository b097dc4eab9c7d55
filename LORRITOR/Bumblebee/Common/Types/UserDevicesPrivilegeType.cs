/*
 * User privilege levels numbered 1 to 6 without gaps and serialized by member name; 0, the default
 * value, has no member.
 */
using System.Runtime.Serialization;

namespace LORRITOR.Bumblebee.Common.Types
{
    [DataContract]
    public enum UserDevicesPrivilegeType
    {
        [EnumMember]
        Master = 0x01,

        [EnumMember]
        Standart = 0x02,

        [EnumMember]
        Perimeter = 0x03,

        [EnumMember]
        Fullarm = 0x04,

        [EnumMember]
        OnlyAccess = 0x05,

        [EnumMember]
        Annex = 0x06
    }
}
