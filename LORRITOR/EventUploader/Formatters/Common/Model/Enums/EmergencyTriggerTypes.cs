/*
 * Sources that can raise an emergency, numbered from EmergencyButton at 0.
 */
namespace LORRITOR.EventUploader.Formatters.Common.Model.Enums
{
    public enum EmergencyTriggerTypes
    {
        EmergencyButton = 0,
        VoiceDetection = 1,
        CordStrapPlug = 2,
        CordStrapButton = 3,
        Application = 4
    }
}
