/*
 * Smart plug sub-command codes in hex with gaps, such as 0x06 for RelayStatus and 0x1F (31) for
 * SetScenario. Unlisted numbers have no name.
 */
namespace LORRITOR.Bumblebee.Common.Types
{
    public enum SmartPlugSubCommandType
    {
        RelayOn = 0x01,
        RelayOff = 0x02,
        RelayStatus = 0x06,
        BypassSurgeProtection = 0x08,
        GetDeviceConfig = 0x09,
        SetDeviceConfig = 0x0A,
        RealTimeMeteringOn = 0x0B,
        RealTimeMeteringOff = 0x0C,
        ContinuousMeteringOn = 0x0E,
        ContinuousMeteringOff = 0x0F,
        GetDataMetering = 0x11,
        SetScenario = 0x1F
    }
}
