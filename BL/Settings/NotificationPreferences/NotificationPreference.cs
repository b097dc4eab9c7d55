/*
 * Pairs a communication channel id with an event group id under its own id.
 */
namespace BL.Settings.NotificationPreferences;
using WeR.Infrastructure.Interfaces.Settings.NotificationPreferences;

public class NotificationPreference : INotificationPreference
{
    public int Id { get; set; }
    public int CommunicationChannelId { get; set; }
    public int EventGroupId { get; set; }
}
