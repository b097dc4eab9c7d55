/*
 * Fault reporting choice as plain integers: 0 leaves it unchanged, 1 means no report, and 2 and 3
 * report with a delay or at once.
 */
using System.Runtime.Serialization;

namespace LORRITOR.Bumblebee.Common.Types
{
    [DataContract]
    public enum ReportFaultType
    {
        [EnumMember]
        NoChange = 0,

        [EnumMember]
        No = 1,

        [EnumMember]
        YesWithDelay = 2,

        [EnumMember]
        YesImmediately = 3
    }
}
