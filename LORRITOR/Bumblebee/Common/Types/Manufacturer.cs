/*
 * Manufacturer codes 1 and 2, serialized by name; 0 has no member.
 */
using System.Runtime.Serialization;

namespace LORRITOR.Bumblebee.Common.Types
{
    [DataContract]
    public enum Manufacturer
    {
        [EnumMember]
        LORRITOR = 0x01,

        [EnumMember]
        MIC = 0x02
    }
}
