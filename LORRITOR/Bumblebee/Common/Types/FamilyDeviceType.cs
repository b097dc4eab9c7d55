/*
 * Data-contract enum of device families whose numeric values equal their hex StringValue codes;
 * for example, Siren is 0x85 and its code is "85".
 */
using System.Runtime.Serialization;
using LORRITOR.Bumblebee.Common.Types.StringEnum;

namespace LORRITOR.Bumblebee.Common.Types
{
    [DataContract]
    public enum FamilyDeviceType
    {
        [EnumMember]
        [StringValue("0E")]
        SecurityZone = 0x0E,

        [EnumMember]
        [StringValue("15")]
        InputDevice = 0x15,

		[EnumMember]
        [StringValue("16")]
        OutputDevice = 0x16,

		[EnumMember]
        [StringValue("85")]
        Siren= 0x85,

		[EnumMember]
        [StringValue("87")]
        KeyFob = 0x87,
    }

}
