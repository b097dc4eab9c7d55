/*
 * Peripheral device categories numbered 0 to 7 without gaps and serialized by name. Panel is 0, so
 * an unset value reads as Panel.
 */
using System;
using System.Runtime.Serialization;

namespace LORRITOR.Bumblebee.Common.Types
{
    [Serializable]
    [DataContract]
    public enum PeripheralDeviceType
    {
        [EnumMember]
        Panel = 0x00,

        [EnumMember]
        SecurityZone = 0x01,

        [EnumMember]
        Keypad = 0x02,

        [EnumMember]
        KeyFob = 0x03,

        [EnumMember]
        RfInput = 0x04,

        [EnumMember]
        Siren = 0x05,

        [EnumMember]
        TagReader = 0x06,

        [EnumMember]
        RfOutput = 0x07
    }
}
