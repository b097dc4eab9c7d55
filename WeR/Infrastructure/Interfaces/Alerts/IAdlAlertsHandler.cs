/*
 * Contract for closing an account's open events, either as an administrator or as a caregiver, and
 * for reading a user's notifications and setting their status.
 */
using System;
using System.Collections.Generic;
using WeR.Infrastructure.Entites.Alerts;
using WeR.Infrastructure.Enums;
using WeR.Infrastructure.Interfaces.Users;

namespace WeR.Infrastructure.Interfaces.Alerts
{
    public interface IAdlAlertsHandler
    {
        /// <summary>
        /// Only the administrator overload takes overrideRequesterName; both overloads return a
        /// string.
        /// </summary>
        string CloseEvents(IAdministratorAdlUser adminUser, int accountNumber, CloseEventsFilterParametersDto parametersDto, bool overrideRequesterName);

        string CloseEvents(ICareGiverAdlUser careGiverUser, int accountNumber, CloseEventsFilterParametersDto parametersDto);

        void SetNotificationsStatus(int userId, List<UserNotificationStatus> notifications);

        /// <summary>
        /// Has the same parameters as IAlertsDal.SetAllNotificationsStatus, where each bound is
        /// optional.
        /// </summary>
        void SetAllNotificationsStatus(int userId, DateTime? timestampOlderThan, int? notificationIdOlderThan, UserNotificationStatusTypes status);

        /// <summary>
        /// Both filters default to null, as IAlertsDal.GetNotifications also accepts.
        /// </summary>
        List<IUserNotification> GetNotifications(int userId, List<string> notificationGroupsFilter = null, IItemsFilter itemsFilter = null);
    }
}
