/*
 * User device kinds serialized by name. Consult takes 0, the default value, and the device kinds
 * run from 1 to 7 with no gaps.
 */
using System.Runtime.Serialization;

namespace LORRITOR.Bumblebee.Common.Types
{
    [DataContract]
    public enum UserDeviceType
    {
        [EnumMember]
        Consult = 0x00,

        [EnumMember]
        KeyFob = 0x01,

        [EnumMember]
        KeyPad = 0x02,

        [EnumMember]
        TagReader = 0x03,

        [EnumMember]
        TagReader5 = 0x04,

        [EnumMember]
        NPT = 0x05,

        [EnumMember]
        KF2 = 0x06,

        [EnumMember]
        KF3 = 0x07
    }
}
