/*
 * Identifies a notification's sender by a type and an id, both strings.
 */
namespace WeR.Infrastructure.Interfaces.Alerts
{
    public interface INotificationSenderInformation
    {
        string SenderType { get; set; }

        string Id { get; set; }
    }
}
