/*
 * Tamper input and output settings. Each StringValue is the member's value written as two binary
 * digits, so DisableInEnableOut at 0x02 gives "10".
 */
using System.Runtime.Serialization;
using LORRITOR.Bumblebee.Common.Types.StringEnum;

namespace LORRITOR.Bumblebee.Common.Types
{
	[DataContract]
	public enum TamperConfigurationType
	{
		[EnumMember]
		[StringValue("00")]
		DisableInOut = 0x00,

		[EnumMember]
		[StringValue("01")]
		EnableInDisableOut = 0x01,

		[EnumMember]
		[StringValue("10")]
		DisableInEnableOut = 0x02,

		[EnumMember]
		[StringValue("11")]
		EnableInOut = 0x03
	}
}
