/*
 * Device kinds for release information, keyed by sparse hex numbers in ascending order and
 * serialized by member name. A number with no member, such as 0x09 or 0x0B, can still be cast to
 * this type, but DataContractSerializer will refuse to serialize it. Each new device number
 * therefore needs its own member with EnumMember.
 */
using System;
using System.Runtime.Serialization;

namespace LORRITOR.Bumblebee.Common.Types
{
    [Serializable]
    [DataContract]
    public enum ReleaseInformationDeviceType
    {
        /// <summary>
        /// Verifast takes 0, so an unset value reads as Verifast.
        /// </summary>
        [EnumMember]
        Verifast = 0x00,

        [EnumMember]
        PirMotionDetector = 0x01,

        [EnumMember]
        MagneticContact = 0x02,

        [EnumMember]
        ShockSensor = 0x03,

        [EnumMember]
        InputMagneticContact = 0x04,
        
        [EnumMember]
        Keypad = 0x05,
        
        [EnumMember]
        OutdoorSiren = 0x06,
        
        [EnumMember]
        SmokeDetector = 0x07,
        
        [EnumMember]
        Syvobex = 0x08,
        
        [EnumMember]
        AccessControl = 0x0A,
        
        [EnumMember]
        KeyFob = 0x0C,
        
        [EnumMember]
        SingleInputOutputRepeater = 0x17,
        
        [EnumMember]
        SingleInputOutput = 0x18,
        
        [EnumMember]
        PerimeterVideoPir = 0x1D,
        
        [EnumMember]
        VideoPir = 0x20,
        
        [EnumMember]
        DoorLock = 0x21,
        
        [EnumMember]
        DisplayVoiceKeypad = 0x22,
        
        [EnumMember]
        MagneticBuzzer = 0x23,
        
        [EnumMember]
        I5O = 0x24,
        
        [EnumMember]
        TagReader = 0x25,
        
        [EnumMember]
        PhotoPir = 0x26,
        
        [EnumMember]
        TagReader5 = 0x28,

        [EnumMember]
        IndoorSiren = 0x29,

        [EnumMember]
        ShopPanicButton = 0x2B,

        [EnumMember]
        OutdoorPhotoPir = 0x2D,

        /// <summary>
        /// 0x0002F is the same number as 0x2F, which is 47; the leading zeros don't change it.
        /// </summary>
        [EnumMember]
        PanicButton = 0x0002F,

        /// <summary>
        /// Some kinds repeat earlier ones under new numbers, such as KeyFob at 0x0C and KeyFob2 at
        /// 0x31. They remain distinct values.
        /// </summary>
        [EnumMember]
        KeyFob2 = 0x31,

        [EnumMember]
        SingleInputOutputVideoRepeater = 0x33,

        [EnumMember]
        SmokeDetector2 = 0x37,

        [EnumMember]
        MagneticShockSensor = 0x39,

        [EnumMember]
        EnhancedPhotoPir = 0x3C,

        [EnumMember]
        KeyFob3 = 0x3D,

        [EnumMember]
        JammingDetector = 0x42
    }
}
