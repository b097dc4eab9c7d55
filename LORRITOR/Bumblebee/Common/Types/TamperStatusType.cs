/*
 * Tamper state as 0 or 1, with NoUse set apart at 9.
 */
using System.Runtime.Serialization;

namespace LORRITOR.Bumblebee.Common.Types
{
	[DataContract]
	public enum TamperStatusType
	{
		[EnumMember]
		NoTamper = 0x00,

		[EnumMember]
		Tamper = 0x01,

		[EnumMember]
		NoUse = 0x09
	}
}
