using WeR.Infrastructure.Enums;

namespace WeR.Infrastructure.Interfaces.Alerts
{
    /// <summary>
    /// One attribute of an alert: its key and its value as text.
    /// </summary>
    public interface INotificationParameter
    {
        AlertAttributeTypeEnum Key { get; set; }
        string Value { get; set; }
    }
}
