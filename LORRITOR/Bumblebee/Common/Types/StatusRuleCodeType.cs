/*
 * Rule status 0 to 2. StringValue holds the same digit as text, so Active is 1 and "1". Pending is
 * 0, the default value.
 */
using System.Runtime.Serialization;
using LORRITOR.Bumblebee.Common.Types.StringEnum;

namespace LORRITOR.Bumblebee.Common.Types
{
    [DataContract]
    public enum StatusRuleCodeType
    {
        [EnumMember]
        [StringValue("0")]
        Pending = 0x00,

        [EnumMember]
        [StringValue("1")]
        Active = 0x01,

        [EnumMember]
        [StringValue("2")]
        Disabled = 0x02
    }
}
