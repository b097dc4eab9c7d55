/*
 * Lists intrusion device kinds, each with a numeric value and a one-character code attached
 * through StringValue. Under DataContract, members are serialized by name, so any new member also
 * needs EnumMember.
 */
using System.Runtime.Serialization;
using LORRITOR.Bumblebee.Common.Types.StringEnum;

namespace LORRITOR.Bumblebee.Common.Types
{
    [DataContract]
    public enum IntrusionDeviceType
    {
        /// <summary>
        /// NoChange takes 0, so an unset field of this type reads as NoChange.
        /// </summary>
        [EnumMember]
        [StringValue("0")]
        NoChange = 0x00,

        [EnumMember]
        [StringValue("1")]
        PIR = 0x01,

        [EnumMember]
        [StringValue("2")]
        Magnetic = 0x02,

        [EnumMember]
        [StringValue("3")]
        VideoPIR = 0x03,

        [EnumMember]
        [StringValue("4")]
        PhotoPIR = 0x04,

        [EnumMember]
        [StringValue("5")]
        PerimetralVideo = 0x05,

        [EnumMember]
        [StringValue("6")]
        PerimetralPhoto = 0x06,

        [EnumMember]
        [StringValue("7")]
        DoorLock = 0x07,

        [EnumMember]
        [StringValue("8")]
        Shock = 0x08,

        [EnumMember]
        [StringValue("9")]
        MGI = 0x09,

        [EnumMember]
        [StringValue("A")]
        MGB = 0x0A,
        
        [EnumMember]
        [StringValue("B")]
        MGLSShock = 0x0B,

        [EnumMember]
        [StringValue("C")]
        MGLSDoor = 0x0C,

        [EnumMember]
        [StringValue("D")]
        IPDE = 0x0D,

        /// <summary>
        /// From here the code no longer matches the hex digit of the value: 0x0D gives "D", but
        /// 0x0E gives "%" rather than "E". Codes therefore can't be computed from the number.
        /// </summary>
        [EnumMember]
        [StringValue("%")]
        MGLSShockOnly = 0x0E,

        [EnumMember]
        [StringValue("&")]
        MGLSShockMagnetMagnetOnly = 0x0F,

        [EnumMember]
        [StringValue(">")]
        MGLSShockMagnetShockOnly = 0x10,

        [EnumMember]
        [StringValue("@")]
        MGLExternalMagnet = 0x11,

        [EnumMember]
        [StringValue("~")]
        MGLSExternalMagnet = 0x12
    }
}
