/*
 * Logical device categories passed to ILocationExtractor.GetDeviceDetails. NA is -1, the only
 * negative value.
 */
using LORRITOR.EventUploader.Formatters.Common.Dependencies;
using LORRITOR.EventUploader.Formatters.Common.Model.Utility;

namespace LORRITOR.EventUploader.Formatters.Common.Model.Enums
{
    /// <summary>
    /// The members are not declared in numeric order: GasSensor, 15, comes after 69. ControlPanel
    /// takes the default value 0.
    /// </summary>
    public enum LogicalDeviceTypes
    {
        ControlPanel = 0,
        PIRMotionDetector = 1,
        MagneticContact = 2,
        VPD = 12,
        SmokeDetector = 16,
        WaterLeakageDetector = 18,
        WirelessPendantEmergencyButton = 19,
        WirelessStaticEmergencyButton = 32,
        PhotoCamera = 38,
        WiredMagneticContact = 52,
        VoicePanicDetector = 68,
        ActivePendantEmergencyButton = 69,
        GasSensor = 15,
        FallDetector = 79,
        NA = -1
    }
}
