namespace WeR.Infrastructure.Interfaces.AdlEventModel
{
    /// <summary>
    /// A voice panic device's alarm: its type, confidence and device.
    /// </summary>
    public interface IVoicePanicAlarm
    {
        int AlarmType { get; set; }
        int? rssRadioPercentage { get; set; }
        int? ConfidenceLevel { get; set; }
        int? DeviceNumber { get; set; }

        void FromMessage(string message);
    }
}
