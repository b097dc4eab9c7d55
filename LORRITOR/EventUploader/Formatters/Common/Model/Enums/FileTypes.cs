/*
 * File categories keyed by numeric code. These codes differ from HardwareDeviceTypes for the same
 * names, for example IPD is 78 here but 38 there.
 */
namespace LORRITOR.EventUploader.Formatters.Common.Model.Enums
{
    public enum FileTypes
    {
        ControlPanel = 0,
        PIRMotionDetector = 1,
        IPD = 78,
        SPB = 83,
        SK2 = 115,
        MGLS = 117,
        EP = 145,
        VPDMain = 148,
        EPA = 149,
        EPPlus = 153,
        ConfigurationsFile = 540,
        VoiceFile = 541,
        VPDSecondary = 1141,
        GSMModule = 1295,
        RFDHost = 159,
        RFDRadarSoftware = 985
    }
}
