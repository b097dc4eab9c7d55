/*
 * Keyfob models 1 to 3, serialized by name, with NoUse set apart at 9; 0 has no member.
 */
using System.Runtime.Serialization;

namespace LORRITOR.Bumblebee.Common.Types
{
    [DataContract]
    public enum UserDevicesModelType
    {
        [EnumMember]
        Keyfob1 = 0x01,

        [EnumMember]
        Keyfob2 = 0x02,

        [EnumMember]
        Keyfob3 = 0x03,

        [EnumMember]
        NoUse = 0x09
    }
}
