/*
 * Programming channels 1 to 3, serialized by name; the numbers match ProgramMode.
 */
using System.Runtime.Serialization;

namespace LORRITOR.Bumblebee.Common.Types
{
    [DataContract]
    public enum ProgrammingChannelType
    {
        [EnumMember]
        Local = 0x01,

        [EnumMember]
        PSTN = 0x02,

        [EnumMember]
        GSMDATA = 0x03
    }
}
