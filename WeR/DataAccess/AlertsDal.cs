using System;
using System.Collections.Generic;
using System.Linq;
using WeR.Infrastructure.Entites.Alerts;
using WeR.Infrastructure.Entites.TimeZone;
using WeR.Infrastructure.Enums;
using WeR.Infrastructure.Infrastructure.Ioc;
using WeR.Infrastructure.Interfaces.Alerts;

namespace WeR.DataAccess
{
    /// <summary>
    /// An account's events (AdlEventTbl) and a user's notifications (UserNotificationTbl).
    /// </summary>
    public class AlertsDal : DataAccessBase, IAlertsDal
    {
        /// <summary>
        /// An event passes the filter when each list given holds its code, its alert type and, for
        /// each attribute filter, an attribute of that type and value. Closing nothing is reported
        /// as a validation result.
        /// </summary>
        public CloseEventsFilterValidatorResults CloseEvents(int accountNumber, CloseEventsFilterParametersDto parametersDto, string closingUserName, string overrideRequesterName, TimeInfo timeInfo)
        {
            var results = new CloseEventsFilterValidatorResults();
            var openEvents = new List<(int EventId, int EventCode, int EAlertTypeId)>();
            using var connection = OpenConnection();
            using (var command = CreateCommand(connection, "SELECT EventId, EventCode, EAlertTypeId FROM AdlEventTbl WHERE AccountNumber = @accountNumber AND Closed IS NULL",
                       ("@accountNumber", accountNumber)))
            {
                var reader = command.ExecuteReader();
                while (reader.Read())
                {
                    openEvents.Add((reader.GetInt32(0), reader.GetInt32(1), reader.IsDBNull(2) ? 0 : reader.GetInt32(2)));
                }

                reader.Close();
            }

            var closed = 0;
            foreach (var openEvent in openEvents)
            {
                if ((parametersDto.FilterEventCodes.Any() && !parametersDto.FilterEventCodes.Contains(openEvent.EventCode))
                    || (parametersDto.FilterEAlertTypeIds.Any() && !parametersDto.FilterEAlertTypeIds.Contains(openEvent.EAlertTypeId))
                    || !parametersDto.FilterAttirbutes.All(attribute => HasAttribute(connection, openEvent.EventId, attribute)))
                {
                    continue;
                }

                using var update = CreateCommand(connection,
                    "UPDATE AdlEventTbl SET Closed = @closed, ClosedBy = @closedBy, RequesterName = @requesterName, HandlingConclusion = @handlingConclusion WHERE EventId = @eventId",
                    ("@closed", timeInfo.PanelTime), ("@closedBy", closingUserName), ("@requesterName", overrideRequesterName),
                    ("@handlingConclusion", (int)parametersDto.HandlingConclusion), ("@eventId", openEvent.EventId));
                closed += update.ExecuteNonQuery();
            }

            if (closed == 0)
            {
                results.ValidationResults.Add($"No open event of account {accountNumber} matches the filter");
            }

            return results;
        }

        public void SetNotificationsStatus(int userId, List<UserNotificationStatus> notifications)
        {
            using var connection = OpenConnection();
            foreach (var notification in notifications)
            {
                using var update = CreateCommand(connection, "UPDATE UserNotificationTbl SET Status = @status, Updated = @updated WHERE NotificationId = @notificationId AND UserId = @userId",
                    ("@status", notification.Status.ToString()), ("@updated", DateTime.UtcNow), ("@notificationId", notification.NotificationId), ("@userId", userId));
                update.ExecuteNonQuery();
            }
        }

        public void SetAllNotificationsStatus(int userId, DateTime? timestampOlderThan, int? notificationIdOlderThan, UserNotificationStatusTypes status)
        {
            using var connection = OpenConnection();
            using var update = CreateCommand(connection,
                "UPDATE UserNotificationTbl SET Status = @status, Updated = @updated WHERE UserId = @userId " +
                "AND (@timestampOlderThan IS NULL OR Created < @timestampOlderThan) AND (@notificationIdOlderThan IS NULL OR NotificationId < @notificationIdOlderThan)",
                ("@status", status.ToString()), ("@updated", DateTime.UtcNow), ("@userId", userId),
                ("@timestampOlderThan", timestampOlderThan), ("@notificationIdOlderThan", notificationIdOlderThan));
            update.ExecuteNonQuery();
        }

        /// <summary> A missing filter pages as a new ItemsFilter does. </summary>
        public List<IUserNotification> GetNotifications(int userId, List<string> notificationGroupsFilter, IItemsFilter itemsFilter)
        {
            itemsFilter ??= IocManager.Instance.Resolve<IItemsFilter>();
            var notifications = new List<IUserNotification>();
            using var connection = OpenConnection();
            using var command = CreateCommand(connection,
                "SELECT UserNotificationTbl.NotificationId, UserNotificationTbl.UserId, Status, UserNotificationTbl.Account, NotificationGroup, NotificationType, Created, Updated, " +
                "Longitude, Latitude, HorizontalAccuracy, SenderType, SenderId, UserName, Email FROM UserNotificationTbl " +
                "LEFT JOIN AdlUserTbl ON AdlUserTbl.UserId = UserNotificationTbl.UserId " +
                "WHERE UserNotificationTbl.UserId = @userId ORDER BY Created DESC, UserNotificationTbl.NotificationId DESC",
                ("@userId", userId));
            var reader = command.ExecuteReader();
            while (reader.Read())
            {
                var notificationGroup = reader.IsDBNull(4) ? null : reader.GetString(4);
                if (notificationGroupsFilter != null && notificationGroupsFilter.Any() && !notificationGroupsFilter.Contains(notificationGroup))
                {
                    continue;
                }

                var notification = IocManager.Instance.Resolve<IUserNotification>();
                notification.NotificationId = reader.GetInt32(0);
                notification.UserId = reader.GetInt32(1);
                notification.Status = reader.IsDBNull(2) ? null : reader.GetString(2);
                notification.Account = reader.IsDBNull(3) ? null : reader.GetString(3);
                notification.NotificationGroup = notificationGroup;
                notification.NotificationType = reader.IsDBNull(5) ? null : reader.GetString(5);
                notification.Created = reader.GetDateTime(6);
                notification.Updated = reader.IsDBNull(7) ? notification.Created : reader.GetDateTime(7);
                if (!reader.IsDBNull(8) && !reader.IsDBNull(9))
                {
                    notification.Location = IocManager.Instance.Resolve<INotificationLocation>();
                    notification.Location.Longitude = (float)reader.GetDouble(8);
                    notification.Location.Latitude = (float)reader.GetDouble(9);
                    notification.Location.HorizontalAccuracy = reader.IsDBNull(10) ? 0 : (float)reader.GetDouble(10);
                }

                if (!reader.IsDBNull(11))
                {
                    notification.SenderInformation = IocManager.Instance.Resolve<INotificationSenderInformation>();
                    notification.SenderInformation.SenderType = reader.GetString(11);
                    notification.SenderInformation.Id = reader.IsDBNull(12) ? null : reader.GetString(12);
                }

                notification.UserName = reader.IsDBNull(13) ? null : reader.GetString(13);
                notification.Email = reader.IsDBNull(14) ? null : reader.GetString(14);
                notifications.Add(notification);
            }

            reader.Close();
            return notifications.Skip(itemsFilter.Skip).Take(itemsFilter.Take).ToList();
        }

        private static bool HasAttribute(System.Data.SqlClient.SqlConnection connection, int eventId, CloseEventAttributeFilterParameterDto attribute)
        {
            using var command = CreateCommand(connection, "SELECT COUNT(*) FROM AdlEventAttributeTbl WHERE EventId = @eventId AND AttributeType = @attributeType AND Value = @value",
                ("@eventId", eventId), ("@attributeType", (int)attribute.Type), ("@value", attribute.Value));
            return Convert.ToInt32(command.ExecuteScalar()) > 0;
        }
    }
}
