using System;
using System.Collections.Generic;
using WeR.Infrastructure.Entites.Alerts;
using WeR.Infrastructure.Entites.TimeZone;
using WeR.Infrastructure.Enums;
using WeR.Infrastructure.Enums.AdlEventModel;
using WeR.Infrastructure.Interfaces.AdlEventModel;

namespace WeR.Infrastructure.Interfaces.Alerts
{
    /// <summary>
    /// Data access for stored alerts.
    /// </summary>
    public interface IAlertsDal
    {
        /// <summary>
        /// Closes the account's open events that match the filter, stamped with the panel's time.
        /// </summary>
        CloseEventsFilterValidatorResults CloseEvents(int accountNumber, CloseEventsFilterParametersDto closeEventsFilterParameters, string closingUserName, string overrideRequesterName, TimeInfo timeInfo);

        void SetNotificationsStatus(int userId, List<UserNotificationStatus> notifications);

        /// <summary> Sets the status of the user's notifications older than either bound given (all when neither is). </summary>
        void SetAllNotificationsStatus(int userId, DateTime? timestampOlderThan, int? notificationIdOlderThan, UserNotificationStatusTypes status);

        /// <summary> The user's notifications, newest first, in the groups given (all when none), one page of them. </summary>
        List<IUserNotification> GetNotifications(int userId, List<string> notificationGroupsFilter, IItemsFilter itemsFilter);

        /// <returns>null when no alert has the raw id</returns>
        IExistingAlertAttributes GetExistingAlertMsgByRawId(Guid alertRawId);

        /// <returns>null when no alert has the id</returns>
        IExistingAlertAttributes GetExistingAlertMsgByAlertId(int alertStatusId);

        /// <summary> Replaces the alert's location attributes with the given ones. </summary>
        bool UpdateLocationAttributes(Guid alertRawId, IAlertAttributeCollection alertAttributes);

        /// <summary> Stores the alert, with its attributes, as an open event of its panel and of the alert type. </summary>
        void OpenEvent(IAlertMsg alertMsg, E_AlertType alertType);
    }
}
