/*
 * Enable, Disable and Automatically are 0 to 2, with Consult set apart at 9.
 */
namespace LORRITOR.Bumblebee.Common.Types
{
    public enum PhotoVideoTransmissionType
    {
        Enable = 0x00,
        Disable = 0x01,
        Automatically = 0x02,
        Consult = 0x09
    }
}
