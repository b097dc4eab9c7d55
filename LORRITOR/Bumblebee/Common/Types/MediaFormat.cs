/*
 * Media encoding codes. The numbers are sparse (0, 3, 4, then 0x0B to 0x0E), so a cast from any
 * other number gives a value with no name.
 */
using System.Runtime.Serialization;

namespace LORRITOR.Bumblebee.Common.Types
{
	[DataContract]
	public enum MediaFormat
	{
		[EnumMember]
		MultiJpg = 0x00,

		[EnumMember]
		VideoElementaryStream = 0x03,

		[EnumMember]
		VideoMp4 = 0x04,

		[EnumMember]
		DiffJpeg1 = 0x0B,

		[EnumMember]
		DiffJpeg2 = 0x0C,

		[EnumMember]
		DiffJpeg3 = 0x0D,

		[EnumMember]
		RegularJpeg = 0x0E
	}
}
