/*
 * Supervision state as 0 or 1, with NotUse set apart at 9.
 */
using System.Runtime.Serialization;

namespace LORRITOR.Bumblebee.Common.Types
{
	[DataContract]
	public enum SupervisionFaultStateType
	{
		[EnumMember]
		NoSupervision = 0x00,

		[EnumMember]
		Supervision = 0x01,

		[EnumMember]
		NotUse = 0x09
	}
}
