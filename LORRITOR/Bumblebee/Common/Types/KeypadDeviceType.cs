/*
 * Keypad models numbered 1 to 5 and serialized by name; 0, the default value, has no member.
 */
using System.Runtime.Serialization;

namespace LORRITOR.Bumblebee.Common.Types
{
	[DataContract]
	public enum KeypadDeviceType
	{
		[EnumMember]
		DVK = 0x01,

		[EnumMember]
		RKP = 0x02,

		[EnumMember]
		TR = 0x03,

        [EnumMember]
		TR5 = 0x04,

        [EnumMember]
        Efmtr5 = 0x05
	}
}
