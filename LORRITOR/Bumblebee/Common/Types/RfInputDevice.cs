/*
 * Three RF input kinds, using the same numbers as PanelDeviceType.
 */
namespace LORRITOR.Bumblebee.Common.Types
{
    public enum RfInputDevice
    {
        SmokeDetector = 138,
        WaterLeakageDetector = 142,
        UniversalTransmitter = 149
    }
}
