/*
 * Processor that produced a value, numbered 1 to 3 and serialized by name; 0 has no member.
 */
using System;
using System.Runtime.Serialization;

namespace LORRITOR.Bumblebee.Common.Types
{
    [Serializable]
    [DataContract]
    public enum SourceProcessor
    {
        [EnumMember]
        MainCpu = 0x01,

        [EnumMember]
        FfCpu = 0x02,

        [EnumMember]
        Cpld = 0x03
    }
}
