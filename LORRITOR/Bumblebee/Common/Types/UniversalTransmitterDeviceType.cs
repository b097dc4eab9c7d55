/*
 * Universal transmitter device kinds, serialized by name. The number 1 is skipped, so
 * SecurityDevice is 0 and FireDetector is 2, and a cast from 1 gives a value with no name.
 */
using System.Runtime.Serialization;

namespace LORRITOR.Bumblebee.Common.Types
{
    [DataContract]
    public enum UniversalTransmitterDeviceType
    {
        [EnumMember]
        SecurityDevice = 0x00,

        [EnumMember]
        FireDetector = 0x02,

        [EnumMember]
        FloodDetector = 0x03,

        [EnumMember]
        GasDetector = 0x04,

        [EnumMember]
        PanicAlarm = 0x05,

        [EnumMember]
        Other = 0x06
    }
}
