using WeR.Infrastructure.Enums;

namespace WeR.Infrastructure.Entites.Alerts
{
    /// <summary>
    /// The status to set on one of a user's notifications.
    /// </summary>
    public class UserNotificationStatus
    {
        public int NotificationId { get; set; }

        public UserNotificationStatusTypes Status { get; set; }
    }
}
