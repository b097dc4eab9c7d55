/*
 * Panel device kinds keyed by non-contiguous numbers, listed out of numeric order. SmokeDetector,
 * WaterLeakageDetector and UniversalTransmitter use the same numbers as in RfInputDevice.
 */
namespace LORRITOR.Bumblebee.Common.Types
{
    public enum PanelDeviceType
    {
        Tag = 32,
        PirMotionDetector = 131,
        MagneticContact = 132,
        Siren = 133,
        PhotoPir = 134,
        KeyFob = 135,
        SmokeDetector = 138,
        WaterLeakageDetector = 142,
        TagReader = 143,
        DoorLock = 145,
        SmartPlug = 130,
        UniversalTransmitter = 149,
        ZWaveController = 1
    }
}
