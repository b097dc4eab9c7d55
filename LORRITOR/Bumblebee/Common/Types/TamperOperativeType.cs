/*
 * When tamper is operative: Never is 0, Always is 1 and OnlyFullArm is 2.
 */
using System.Runtime.Serialization;

namespace LORRITOR.Bumblebee.Common.Types
{
	[DataContract]
	public enum TamperOperativeType
	{
		[EnumMember]
		Never = 0x00,

		[EnumMember]
		Always = 0x01,

		[EnumMember]
		OnlyFullArm = 0x02
	}
}
