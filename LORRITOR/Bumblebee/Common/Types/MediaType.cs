/*
 * Media kinds numbered 0 to 3, with None at 0, the default value.
 */
using System.Runtime.Serialization;

namespace LORRITOR.Bumblebee.Common.Types
{
	[DataContract]
	public enum MediaType
	{
		[EnumMember]
		None = 0x00,

		[EnumMember]
		Photo = 0x01,

		[EnumMember]
		Video = 0x02,

		[EnumMember]
		Perimeter = 0x03
	}
}
