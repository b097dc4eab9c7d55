/*
 * Reads and writes alerts, their attributes and users' notifications with parameterized SQL
 * through the DataAccessBase helpers. CloseEvents builds its WHERE clause piece by piece, adding
 * IN lists through InFilter and one EXISTS test per attribute filter, all sharing one parameter
 * list. Both GetExistingAlertMsg lookups go through GetExistingAlert, which folds a joined
 * alert-and-attribute result into one object. OpenEvent writes an alert row with its attributes,
 * and UpdateLocationAttributes later replaces only the location attributes of a row found by the
 * same raw id text. Result objects come from IocManager rather than being constructed directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WeR.Infrastructure.Entites.Alerts;
using WeR.Infrastructure.Entites.TimeZone;
using WeR.Infrastructure.Enums;
using WeR.Infrastructure.Enums.AdlEventModel;
using WeR.Infrastructure.Infrastructure.Ioc;
using WeR.Infrastructure.Interfaces.AdlEventModel;
using WeR.Infrastructure.Interfaces.Alerts;

namespace WeR.DataAccess
{
    public class AlertsDal : DataAccessBase, IAlertsDal
    {
        /// <summary> The attributes that give where a mobile alert was raised. </summary>
        private static readonly AlertAttributeTypeEnum[] LocationAttributeTypes =
        {
            AlertAttributeTypeEnum.Latitude,
            AlertAttributeTypeEnum.Longitude,
            AlertAttributeTypeEnum.HorizontalAccuracy,
            AlertAttributeTypeEnum.GPSTimeStamp,
            AlertAttributeTypeEnum.LocationIssuedAt
        };

        /// <summary>
        /// Closes the open alerts of panels whose Account, cast to an integer, equals accountNumber
        /// and that pass every given filter. An empty filter list adds no condition for that
        /// filter. The result carries one validation message when nothing was closed and none
        /// otherwise, so an empty ValidationResults means success.
        /// </summary>
        public CloseEventsFilterValidatorResults CloseEvents(int accountNumber, CloseEventsFilterParametersDto closeEventsFilterParameters, string closingUserName, string overrideRequesterName, TimeInfo timeInfo)
        {
            // The fixed clause and every appended filter share this list. InFilter and the loop
            // below add to it, so parameter names must stay unique across all of them.
            var parameters = new List<(string Name, object Value)>
            {
                ("@accountNumber", accountNumber),
                ("@closedTime", timeInfo.PanelTime),
                ("@closedUtcTime", timeInfo.PanelUtcTime),
                ("@closedBy", closingUserName),
                ("@overrideRequesterName", overrideRequesterName),
                ("@handlingConclusion", (int)closeEventsFilterParameters.HandlingConclusion)
            };
            // The IsClosed = 0 test leaves alerts that are already closed with their first close
            // data.
            var commandText = "UPDATE AlertTbl SET IsClosed = 1, ClosedTime = @closedTime, ClosedUtcTime = @closedUtcTime, ClosedBy = @closedBy, " +
                "OverrideRequesterName = @overrideRequesterName, HandlingConclusion = @handlingConclusion " +
                "WHERE IsClosed = 0 AND CpId IN (SELECT CpId FROM CpTbl WHERE CAST(Account AS INTEGER) = @accountNumber)";
            // Example: FilterEventCodes [5, 7] appends " AND EventCode IN (@eventCode0,
            // @eventCode1)" and adds those two parameters.
            commandText += InFilter("EventCode", "@eventCode", closeEventsFilterParameters.FilterEventCodes, parameters);
            commandText += InFilter("AlertTypeId", "@alertTypeId", closeEventsFilterParameters.FilterEAlertTypeIds, parameters);
            // Each attribute filter needs its own matching attribute row, so with two filters an
            // alert must have both. The index i keeps the parameter names distinct. A null
            // FilterAttirbutes throws NullReferenceException here.
            for (var i = 0; i < closeEventsFilterParameters.FilterAttirbutes.Count; i++)
            {
                commandText += $" AND EXISTS (SELECT 1 FROM AlertAttributeTbl WHERE AlertAttributeTbl.AlertId = AlertTbl.AlertId AND AttributeType = @attributeType{i} AND Value = @attributeValue{i})";
                parameters.Add(($"@attributeType{i}", (int)closeEventsFilterParameters.FilterAttirbutes[i].Type));
                parameters.Add(($"@attributeValue{i}", closeEventsFilterParameters.FilterAttirbutes[i].Value));
            }

            var results = new CloseEventsFilterValidatorResults();
            // A zero return is treated as nothing closed and becomes the message below.
            if (ExecuteNonQuery(commandText, parameters.ToArray()) == 0)
            {
                results.ValidationResults.Add($"No open event of account {accountNumber} matches the filter");
            }

            return results;
        }

        /// <summary>
        /// Runs one UPDATE per entry. Each one is restricted to userId, so an id belonging to
        /// another user's notification changes nothing. The status is stored as the enum's name,
        /// and an empty list writes nothing.
        /// </summary>
        public void SetNotificationsStatus(int userId, List<UserNotificationStatus> notifications)
        {
            foreach (var notification in notifications)
            {
                ExecuteNonQuery("UPDATE UserNotificationTbl SET Status = @status, Updated = @updated WHERE NotificationId = @notificationId AND UserId = @userId",
                    ("@status", notification.Status.ToString()), ("@updated", DateTime.UtcNow), ("@notificationId", notification.NotificationId), ("@userId", userId));
            }
        }

        /// <summary>
        /// Updates all of the user's notifications, narrowed by the optional bounds. When a bound
        /// is sent as NULL, its IS NULL test makes that condition true. When both bounds are given,
        /// both must hold, and both comparisons are strict, so notificationIdOlderThan 100 reaches
        /// ids 99 and below.
        /// </summary>
        public void SetAllNotificationsStatus(int userId, DateTime? timestampOlderThan, int? notificationIdOlderThan, UserNotificationStatusTypes status)
        {
            ExecuteNonQuery("UPDATE UserNotificationTbl SET Status = @status, Updated = @updated WHERE UserId = @userId " +
                "AND (@timestampOlderThan IS NULL OR Created < @timestampOlderThan) AND (@notificationIdOlderThan IS NULL OR NotificationId < @notificationIdOlderThan)",
                ("@status", status.ToString()), ("@updated", DateTime.UtcNow), ("@userId", userId),
                ("@timestampOlderThan", timestampOlderThan), ("@notificationIdOlderThan", notificationIdOlderThan));
        }

        /// <summary> A missing filter pages as a new ItemsFilter does. </summary>
        public List<IUserNotification> GetNotifications(int userId, List<string> notificationGroupsFilter, IItemsFilter itemsFilter)
        {
            // Every notification of the user is read newest first, with ties going to the higher
            // id. The group filter is applied while reading and paging happens in memory
            // afterwards, so Skip and Take count only rows that passed the filter. Example: groups
            // ["A"], Skip 10 and Take 5 give the 11th to 15th newest notifications of group A.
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
                // A null or empty filter keeps every row. A row whose group is null is kept only
                // if the list contains null.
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
                // A notification that was never updated reports its Created time as Updated.
                notification.Updated = reader.IsDBNull(7) ? notification.Created : reader.GetDateTime(7);
                // A location is built only when both coordinates are present; by the select order,
                // column 8 is Longitude and 9 is Latitude. A missing accuracy becomes 0, and the
                // doubles are narrowed to float.
                if (!reader.IsDBNull(8) && !reader.IsDBNull(9))
                {
                    notification.Location = IocManager.Instance.Resolve<INotificationLocation>();
                    notification.Location.Longitude = (float)reader.GetDouble(8);
                    notification.Location.Latitude = (float)reader.GetDouble(9);
                    notification.Location.HorizontalAccuracy = reader.IsDBNull(10) ? 0 : (float)reader.GetDouble(10);
                }

                // Sender information exists only when SenderType is set. A missing sender id stays
                // null.
                if (!reader.IsDBNull(11))
                {
                    notification.SenderInformation = IocManager.Instance.Resolve<INotificationSenderInformation>();
                    notification.SenderInformation.SenderType = reader.GetString(11);
                    notification.SenderInformation.Id = reader.IsDBNull(12) ? null : reader.GetString(12);
                }

                // UserName and Email come from the LEFT JOIN, so they are null when the user has
                // no AdlUserTbl row.
                notification.UserName = reader.IsDBNull(13) ? null : reader.GetString(13);
                notification.Email = reader.IsDBNull(14) ? null : reader.GetString(14);
                notifications.Add(notification);
            }

            reader.Close();
            return notifications.Skip(itemsFilter.Skip).Take(itemsFilter.Take).ToList();
        }

        /// <summary>
        /// The raw id is matched by its Guid.ToString() text, the same form OpenEvent stores.
        /// </summary>
        public IExistingAlertAttributes GetExistingAlertMsgByRawId(Guid alertRawId)
        {
            return GetExistingAlert("AlertRawId = @alertRawId", ("@alertRawId", alertRawId.ToString()));
        }

        /// <summary>
        /// The value is compared against the AlertId column.
        /// </summary>
        public IExistingAlertAttributes GetExistingAlertMsgByAlertId(int alertStatusId)
        {
            return GetExistingAlert("AlertId = @alertId", ("@alertId", alertStatusId));
        }

        /// <summary>
        /// Returns false when no alert has this raw id. Otherwise each location attribute in the
        /// collection replaces the stored rows of its type by a delete followed by an insert, and
        /// other attribute types are ignored. The result is true even when the collection holds no
        /// location attribute.
        /// </summary>
        public bool UpdateLocationAttributes(Guid alertRawId, IAlertAttributeCollection alertAttributes)
        {
            var alertId = ExecuteScalar("SELECT AlertId FROM AlertTbl WHERE AlertRawId = @alertRawId", ("@alertRawId", alertRawId.ToString()));
            if (alertId == null)
            {
                return false;
            }

            foreach (var attribute in alertAttributes.Where(o => LocationAttributeTypes.Contains(o.Key)))
            {
                ExecuteNonQuery("DELETE FROM AlertAttributeTbl WHERE AlertId = @alertId AND AttributeType = @attributeType",
                    ("@alertId", alertId), ("@attributeType", (int)attribute.Key));
                ExecuteNonQuery("INSERT INTO AlertAttributeTbl (AlertId, AttributeType, Value) VALUES (@alertId, @attributeType, @value)",
                    ("@alertId", alertId), ("@attributeType", (int)attribute.Key), ("@value", attribute.Value));
            }

            return true;
        }

        public void OpenEvent(IAlertMsg alertMsg, E_AlertType alertType)
        {
            // The INSERT and SCOPE_IDENTITY run as one batch, so the new AlertId comes back and is
            // passed unconverted as the key of the attribute rows. That is why the attributes are
            // written after it.
            var alertId = ExecuteScalar("INSERT INTO AlertTbl (AlertRawId, CpId, EventCode, AlertTypeId) VALUES (@alertRawId, @panelId, @eventCode, @alertTypeId); SELECT SCOPE_IDENTITY()",
                ("@alertRawId", alertMsg.AlertRawId.ToString()), ("@panelId", alertMsg.PanelId), ("@eventCode", (int)alertMsg.SpecificEvent.ehcpEvent), ("@alertTypeId", (int)alertType));
            foreach (var attribute in alertMsg.AlertAttributes)
            {
                ExecuteNonQuery("INSERT INTO AlertAttributeTbl (AlertId, AttributeType, Value) VALUES (@alertId, @attributeType, @value)",
                    ("@alertId", alertId), ("@attributeType", (int)attribute.Key), ("@value", attribute.Value));
            }
        }

        /// <summary>
        /// An empty list returns an empty string and adds no parameters; a null list throws
        /// NullReferenceException. Otherwise it extends parameters in place, naming each one
        /// parameterName plus its position.
        /// </summary>
        private static string InFilter(string column, string parameterName, List<int> values, List<(string Name, object Value)> parameters)
        {
            if (values.Count == 0)
            {
                return string.Empty;
            }

            parameters.AddRange(values.Select((value, i) => ($"{parameterName}{i}", (object)value)));
            return $" AND {column} IN ({string.Join(", ", values.Select((value, i) => $"{parameterName}{i}"))})";
        }

        /// <summary>
        /// The condition is appended after "AlertTbl.", so callers pass a comparison on an AlertTbl
        /// column. The LEFT JOIN yields one row per attribute, or a single row of nulls when the
        /// alert has none. The first row creates the object, and no rows at all returns null.
        /// Guid.Parse throws FormatException if the stored raw id text is not a GUID.
        /// </summary>
        private static IExistingAlertAttributes GetExistingAlert(string condition, (string Name, object Value) parameter)
        {
            using var connection = OpenConnection();
            var reader = CreateCommand(connection,
                "SELECT AlertTbl.AlertRawId, AlertAttributeTbl.AttributeType, AlertAttributeTbl.Value FROM AlertTbl " +
                "LEFT JOIN AlertAttributeTbl ON AlertAttributeTbl.AlertId = AlertTbl.AlertId WHERE AlertTbl." + condition,
                parameter).ExecuteReader();
            try
            {
                IExistingAlertAttributes existingAlert = null;
                while (reader.Read())
                {
                    if (existingAlert == null)
                    {
                        existingAlert = IocManager.Instance.Resolve<IExistingAlertAttributes>();
                        existingAlert.AlertRawId = Guid.Parse(reader.GetString(0));
                    }

                    // This skips the null attribute columns that the LEFT JOIN gives an alert
                    // without attributes.
                    if (!reader.IsDBNull(1))
                    {
                        var attribute = IocManager.Instance.Resolve<INotificationParameter>();
                        attribute.Key = (AlertAttributeTypeEnum)reader.GetInt32(1);
                        attribute.Value = reader.IsDBNull(2) ? null : reader.GetString(2);
                        existingAlert.AlertAttributes.Add(attribute);
                    }
                }

                return existingAlert;
            }
            finally
            {
                // The reader is closed here even when parsing throws. The connection is then
                // disposed by its using declaration.
                reader.Close();
            }
        }
    }
}
