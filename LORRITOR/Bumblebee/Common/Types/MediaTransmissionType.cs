/*
 * Media transmission channels numbered 0 to 3 and serialized by member name under DataContract.
 */
using System.Runtime.Serialization;

namespace LORRITOR.Bumblebee.Common.Types
{
	[DataContract]
	public enum MediaTransmissionType
	{
		[EnumMember]
		GsmData = 0x00,

		[EnumMember]
		Gprs = 0x01,

		[EnumMember]
		IpNetwork = 0x02,

		[EnumMember]
		Pstn = 0x03
	}
}
