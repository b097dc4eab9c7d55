/*
 * Keyfob, keypad, tag reader and other are numbered 1 to 4.
 */
namespace LORRITOR.Bumblebee.Common.Types
{
    public enum UserDevicesInformationDeviceType
    {
        Keyfob = 0x01,
        Keypad = 0x02,
        TagReader = 0x03,
        Other = 0x04
    }
}
