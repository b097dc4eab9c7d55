namespace WeR.Infrastructure.Interfaces.Settings.NotificationPreferences
{
    /// <summary>
    /// An event group whose notifications go out over a communication channel.
    /// </summary>
    public interface INotificationPreference
    {
    }
}
