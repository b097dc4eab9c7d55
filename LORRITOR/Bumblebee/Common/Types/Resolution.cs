/*
 * Resolution codes 0 to 3, with Vga first; each added Q in the name raises the number by one.
 */
using System.Runtime.Serialization;

namespace LORRITOR.Bumblebee.Common.Types
{
    [DataContract]
    public enum Resolution
    {
        [EnumMember]
        Vga = 0x00,

        [EnumMember]
        Qvga = 0x01,

        [EnumMember]
        Qqvga = 0x02,

        [EnumMember]
        Qqqvga = 0x03
    }
}
