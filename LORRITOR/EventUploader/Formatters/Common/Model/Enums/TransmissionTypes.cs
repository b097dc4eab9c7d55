/*
 * Categories of outgoing transmission, from SafetyAlarm at 0 to ActivityFile at 5.
 */
namespace LORRITOR.EventUploader.Formatters.Common.Model.Enums
{
    public enum TransmissionTypes
    {
        SafetyAlarm = 0,
        Emergency = 1,
        InformationalMessage = 2,
        TechnicalMessage = 3,
        PhotoFiles = 4,
        ActivityFile = 5
    }
}
