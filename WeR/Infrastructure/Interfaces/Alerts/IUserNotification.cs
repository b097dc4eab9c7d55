/*
 * One notification of a user as the notification queries return it. It ties its alert attribute
 * parameters to an account, user, group and type, and carries creation and update times, a
 * location and a sender.
 */
using System;
using WeR.Infrastructure.Interfaces.AdlEventModel;

namespace WeR.Infrastructure.Interfaces.Alerts
{
    public interface IUserNotification
    {
        int NotificationId { get; set; }

        int UserId { get; set; }

        /// <summary>
        /// Held as text, while SetAllNotificationsStatus takes a UserNotificationStatusTypes value.
        /// </summary>
        string Status { get; set; }

        string Account { get; set; }

        string UserName { get; set; }

        string Email { get; set; }

        string NotificationGroup { get; set; }

        string NotificationType { get; set; }

        IAlertAttributeCollection Parameters { get; set; }

        DateTime Created { get; set; }

        DateTime Updated { get; set; }

        INotificationLocation Location { get; set; }

        INotificationSenderInformation SenderInformation { get; set; }
    }
}
