/*
 * Rule actions Execute (1) and Stop (2); each StringValue is the same number written as a decimal
 * digit.
 */
using System.Runtime.Serialization;
using LORRITOR.Bumblebee.Common.Types.StringEnum;

namespace LORRITOR.Bumblebee.Common.Types
{
    [DataContract]
    public enum RuleActionCodeType
    {
        [EnumMember]
        [StringValue("1")]
        Execute = 0x01,

        [EnumMember]
        [StringValue("2")]
        Stop = 0x02
    }
}
