using WeR.Infrastructure.Enums;

namespace WeR.Infrastructure.Interfaces.Alerts
{
    public interface INotificationParameter
    {
        AlertAttributeTypeEnum Key { get; set; }

        string Value { get; set; }
    }
}
