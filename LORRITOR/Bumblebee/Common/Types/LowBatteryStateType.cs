/*
 * Low-battery state as 0 or 1, with NotUse set apart at 9.
 */
using System.Runtime.Serialization;

namespace LORRITOR.Bumblebee.Common.Types
{
	[DataContract]
	public enum LowBatteryStateType
	{
		[EnumMember]
		NoLowBattery = 0x00,

		[EnumMember]
		LowBattery = 0x01,

		[EnumMember]
		NotUse = 0x09
	}
}
