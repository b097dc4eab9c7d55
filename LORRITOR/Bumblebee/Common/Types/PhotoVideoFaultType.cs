/*
 * Photo or video fault causes numbered 1 to 6; 0 has no member.
 */
namespace LORRITOR.Bumblebee.Common.Types
{
    public enum PhotoVideoFaultType
    {
        HardwareError = 0x01,
        Darkness = 0x02,
        ExcessOfLight = 0x03,
        Unknown = 0x04,
        EmptyImageFailureSlot = 0x05,
        VideoPhotoNotExists = 0x06
    }
}
