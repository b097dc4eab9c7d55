/*
 * Reads and updates panel-level data in CpTbl and related tables: account details, service
 * package, install state, versions, online state, files, data-lost periods and out-of-home
 * periods. Each call opens its own connection through the base class, so a read followed by a
 * write runs as separate statements with no shared transaction. Out-of-home handling centres on
 * the panel's newest PanelOutOfHomeTbl row by Id. A start either creates a row or shifts the open
 * one, an end closes or re-closes the newest row, and batch saves match rows by a start-time
 * window of minutesToOverride minutes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using LORRITOR.Zeus.Core.Model.Enums;
using WeR.Infrastructure.Entites.Account;
using WeR.Infrastructure.Entites.Panel;
using WeR.Infrastructure.Enums;
using WeR.Infrastructure.Interfaces.Panel;

namespace WeR.DataAccess
{
    public class PanelsDataManagerAdl : DataAccessBase, IPanelsDataManagerAdl
    {
        public UserAccount GetUserAccount(string panelAccount)
        {
            return GetUserAccount("Account = @account", ("@account", panelAccount));
        }

        /// <summary>
        /// Null when the panel has no CpUsrTbl row or the sensitivity is NULL. Otherwise the stored
        /// number is converted to decimal.
        /// </summary>
        public decimal? GetPanelAbnormalActivitySensitivity(int panelId)
        {
            var value = ExecuteScalar("SELECT AbnormalActivitySensitivity FROM CpUsrTbl WHERE iCpId = @panelId", ("@panelId", panelId));
            return value == null ? null : Convert.ToDecimal(value);
        }

        /// <summary>
        /// Null when there is no row or the column is NULL. A stored number that has no named enum
        /// value still casts and comes back as that number.
        /// </summary>
        public AdlExpressInstallStatusEnum? GetPanelInstallState(int panelId)
        {
            var value = ExecuteScalar("SELECT InstallState FROM CpTbl WHERE CpId = @panelId", ("@panelId", panelId));
            return value == null ? null : (AdlExpressInstallStatusEnum)Convert.ToInt32(value);
        }

        public void UpdatePanelInstallState(int panelId, AdlExpressInstallStatusEnum installState)
        {
            ExecuteNonQuery("UPDATE CpTbl SET InstallState = @installState WHERE CpId = @panelId", ("@installState", (int)installState), ("@panelId", panelId));
        }

        public UserAccount GetUserAccount(int panelId)
        {
            return GetUserAccount("CpId = @panelId", ("@panelId", panelId));
        }

        /// <summary>
        /// Shared by both GetUserAccount overloads: condition is one of their fixed WHERE
        /// fragments, and the value goes in as a parameter. Only the first matching row is read,
        /// null is returned when there is none, and each NULL column becomes null.
        /// </summary>
        private static UserAccount GetUserAccount(string condition, (string Name, object Value) parameter)
        {
            using var connection = OpenConnection();
            var reader = CreateCommand(connection,
                "SELECT DeviceType, ServicePackageCode, ServiceProviderAccountNumber, PanelSerialNumber, ServiceProviderSerialNumber FROM CpTbl WHERE " + condition,
                parameter).ExecuteReader();
            try
            {
                if (!reader.Read())
                {
                    return null;
                }

                return new UserAccount
                {
                    DeviceType = reader.IsDBNull(0) ? null : (PanelDeviceTypes)reader.GetInt32(0),
                    ServicePackageCode = reader.IsDBNull(1) ? null : reader.GetString(1),
                    ServiceProviderAccountNumber = reader.IsDBNull(2) ? null : reader.GetString(2),
                    PanelSerialNumber = reader.IsDBNull(3) ? null : reader.GetString(3),
                    ServiceProviderSerialNumber = reader.IsDBNull(4) ? null : reader.GetString(4)
                };
            }
            finally
            {
                reader.Close();
            }
        }

        /// <summary>
        /// Unlike GetPanelId in the device data manager, a missing account gives null rather than
        /// 0.
        /// </summary>
        public int? GetPanelIdByAccountIdentifier(string accountIdentifier)
        {
            var value = ExecuteScalar("SELECT CpId FROM CpTbl WHERE Account = @account", ("@account", accountIdentifier));
            return value == null ? null : Convert.ToInt32(value);
        }

        public List<int> GetPanelsInOnlineState(List<int> panelIds)
        {
            var onlinePanelIds = new List<int>();
            if (panelIds.Count == 0)
            {
                return onlinePanelIds;
            }

            var parameters = panelIds.Select((panelId, i) => ($"@panelId{i}", (object)panelId)).ToArray();
            using var connection = OpenConnection();
            var reader = CreateCommand(connection, $"SELECT CpId FROM CpTbl WHERE IsOnline = 1 AND CpId IN ({string.Join(", ", parameters.Select(o => o.Item1))})", parameters).ExecuteReader();
            while (reader.Read())
            {
                onlinePanelIds.Add(reader.GetInt32(0));
            }

            reader.Close();
            return onlinePanelIds;
        }

        public void SetResidentTimeZone(string accountIdentifier, int timeZoneId)
        {
            ExecuteNonQuery("UPDATE CpTbl SET TimeZoneId = @timeZoneId WHERE Account = @account", ("@timeZoneId", timeZoneId), ("@account", accountIdentifier));
        }

        /// <summary>
        /// Returns None when there is no panel row or the column is NULL.
        /// </summary>
        public PanelServicePackages GetPanelServicePackage(int panelId)
        {
            var value = ExecuteScalar("SELECT ControlPanelServicePackageId FROM CpTbl WHERE CpId = @panelId", ("@panelId", panelId));
            return value == null ? PanelServicePackages.None : (PanelServicePackages)Convert.ToInt32(value);
        }

        public List<IDefaultSecurityZone> GetDefaultSecurityZone(string panelId)
        {
            var securityZones = new List<IDefaultSecurityZone>();
            using var connection = OpenConnection();
            // The panel id is sent as the string it arrives as and compared with CpId by SQL
            // Server.
            var reader = CreateCommand(connection, "SELECT DeviceRowId, ClearPossibleFall FROM AdlDefaultSecurityZoneTbl WHERE CpId = @panelId", ("@panelId", panelId)).ExecuteReader();
            while (reader.Read())
            {
                securityZones.Add(new AdlDefaultSecurityZone { DbRowId = reader.GetInt32(0), ClearPossibleFall = reader.GetBoolean(1) });
            }

            reader.Close();
            return securityZones;
        }

        /// <summary>
        /// Null when the panel has no row. Each interval stays null when its column is NULL.
        /// </summary>
        public IPanelData GetPanelDataFromDb(int panelId)
        {
            using var connection = OpenConnection();
            var reader = CreateCommand(connection, "SELECT ActivityReportInterval, PeriodicTestPeriod FROM CpTbl WHERE CpId = @panelId", ("@panelId", panelId)).ExecuteReader();
            try
            {
                return reader.Read()
                    ? new AdlPanelData { ActivityReportInterval = reader.IsDBNull(0) ? null : reader.GetInt32(0), PeriodicTestPeriod = reader.IsDBNull(1) ? null : reader.GetInt32(1) }
                    : null;
            }
            finally
            {
                reader.Close();
            }
        }

        /// <summary>
        /// Null when no panel has the account. A NULL package gives None, and a NULL device type
        /// gives the enum's zero value.
        /// </summary>
        public PanelHardwareServicePackage GetPanelHardwareServicePackageId(string accountIdentifier)
        {
            using var connection = OpenConnection();
            var reader = CreateCommand(connection, "SELECT ControlPanelServicePackageId, DeviceType FROM CpTbl WHERE Account = @account", ("@account", accountIdentifier)).ExecuteReader();
            try
            {
                return reader.Read()
                    ? new PanelHardwareServicePackage
                    {
                        Account = accountIdentifier,
                        PanelServicePackage = reader.IsDBNull(0) ? PanelServicePackages.None : (PanelServicePackages)reader.GetInt32(0),
                        DeviceType = reader.IsDBNull(1) ? default : (PanelDeviceTypes)reader.GetInt32(1)
                    }
                    : null;
            }
            finally
            {
                reader.Close();
            }
        }

        public IDeviceDetails GetDeviceDetails(int panelId, int deviceNumber, int deviceFamily, string deviceIdentifier)
        {
            using var connection = OpenConnection();
            // The "@deviceIdentifier IS NULL" test makes the identifier optional: a null argument
            // matches any DeviceIdentifier, while a given one must match exactly. The method
            // returns null when no row matches; a NULL label still gives a DeviceDetails, with a
            // null label.
            var reader = CreateCommand(connection,
                "SELECT Label FROM AdlDeviceTbl WHERE CpId = @panelId AND DeviceId = @deviceNumber AND DeviceFamily = @deviceFamily " +
                "AND (@deviceIdentifier IS NULL OR DeviceIdentifier = @deviceIdentifier)",
                ("@panelId", panelId), ("@deviceNumber", deviceNumber), ("@deviceFamily", deviceFamily), ("@deviceIdentifier", deviceIdentifier)).ExecuteReader();
            try
            {
                return reader.Read() ? new DeviceDetails { DeviceLabel = reader.IsDBNull(0) ? null : reader.GetString(0) } : null;
            }
            finally
            {
                reader.Close();
            }
        }

        public void UpdatePanelVersionInformation(string panelAccount, int majorVersion, int minorVersion, int microVersion, int buildVersion, int subVersion, int subBuildVersion)
        {
            // The major, minor and micro numbers are sent as strings and the build numbers as
            // integers. For example, 3.12.4 build 200 sends "3", "12", "4" and 200.
            ExecuteNonQuery("UPDATE CpTbl SET MajorSoftwareVersion = @major, MinorSoftwareVersion = @minor, MicroSoftwareVersion = @micro, BuildVersion = @build, SubVersion = @subVersion, SubBuildVersion = @subBuild WHERE Account = @account",
                ("@major", majorVersion.ToString()), ("@minor", minorVersion.ToString()), ("@micro", microVersion.ToString()), ("@build", buildVersion), ("@subVersion", subVersion), ("@subBuild", subBuildVersion), ("@account", panelAccount));
        }

        public void UpdateTimeZoneSupport(string panelAccount, bool isSupported)
        {
            ExecuteNonQuery("UPDATE CpTbl SET TimeZoneSupport = @isSupported WHERE Account = @account", ("@isSupported", isSupported), ("@account", panelAccount));
        }

        public void UpdateLastMessageReceivedUtcInCpTbl(string panelAccount, DateTime receivedUtc)
        {
            ExecuteNonQuery("UPDATE CpTbl SET LastMessageReceivedUtc = @receivedUtc WHERE Account = @account", ("@receivedUtc", receivedUtc), ("@account", panelAccount));
        }

        public void UpdateLastActivityFileReceivedUtcInCpTbl(int panelId, DateTime receivedUtc)
        {
            ExecuteNonQuery("UPDATE CpTbl SET LastActivityFileReceivedUtc = @receivedUtc WHERE CpId = @panelId", ("@receivedUtc", receivedUtc), ("@panelId", panelId));
        }

        public void UpdateRawActivitiesLastLocation(int panelId, DataTable rawActivities)
        {
            // Sorts the rows in memory by DateTimeUtc and keeps the last one, then stores its
            // ActvtDevId and local DateTime as the panel's last location. OrderBy is stable, so
            // among equal times the row that comes later in the table wins, and an empty table
            // changes nothing.
            var last = rawActivities.Rows.Cast<DataRow>().OrderBy(row => (DateTime)row["DateTimeUtc"]).LastOrDefault();
            if (last != null)
            {
                ExecuteNonQuery("UPDATE CpTbl SET LastLocationActivity = @activity, LastLocationTime = @time WHERE CpId = @panelId",
                    ("@activity", last["ActvtDevId"]), ("@time", last["DateTime"]), ("@panelId", panelId));
            }
        }

        /// <summary>
        /// When the panel already has a file with that name, returns its FileId with IsFileExisted
        /// set and leaves the stored content as it was. Otherwise it inserts the file and returns
        /// the new id.
        /// </summary>
        public IPanelFileSaveResult SavePanelFileDetails(int panelId, string account, string fileName, byte[] content, DateTime createdUtc)
        {
            var fileId = ExecuteScalar("SELECT FileId FROM PanelFileTbl WHERE CpId = @panelId AND FileName = @fileName", ("@panelId", panelId), ("@fileName", fileName));
            if (fileId != null)
            {
                return new PanelFileSaveResult { FileId = Convert.ToInt32(fileId), IsFileExisted = true };
            }

            // The INSERT and SELECT SCOPE_IDENTITY() run as one batch, so the identity that is
            // read belongs to this insert. It comes back as a decimal and is converted to int.
            fileId = ExecuteScalar("INSERT INTO PanelFileTbl (CpId, Account, FileName, Content, CreatedUtc) VALUES (@panelId, @account, @fileName, @content, @createdUtc); SELECT SCOPE_IDENTITY()",
                ("@panelId", panelId), ("@account", account), ("@fileName", fileName), ("@content", content), ("@createdUtc", createdUtc));
            return new PanelFileSaveResult { FileId = Convert.ToInt32(fileId), IsFileExisted = false };
        }

        public PanelLatestDetection GetLatestDetectionForPanel(int panelId)
        {
            using var connection = OpenConnection();
            // Takes the newest local and the newest UTC detection time across ActivitiesGate01 and
            // RawActivities. The two maxima are computed separately, so they can come from
            // different rows.
            var reader = CreateCommand(connection,
                "SELECT MAX([DateTime]), MAX(DateTimeUtc) FROM (SELECT [DateTime], DateTimeUtc FROM ActivitiesGate01 WHERE CpId = @panelId " +
                "UNION ALL SELECT [DateTime], DateTimeUtc FROM RawActivities WHERE CpId = @panelId) AS Detections",
                ("@panelId", panelId)).ExecuteReader();
            try
            {
                // An aggregate without GROUP BY always returns exactly one row, which is why Read
                // is not checked. With no detections both columns are NULL and become null.
                reader.Read();
                return new PanelLatestDetection { maxLocalTime = ToDateTime(reader.GetValue(0)), maxUtcTime = ToDateTime(reader.GetValue(1)) };
            }
            finally
            {
                reader.Close();
            }
        }

        public IDataLostPeriod GetPanelLatestDataLostPeriod(int panelId)
        {
            using var connection = OpenConnection();
            // Picks the panel's data-lost period with the highest Id, or returns null when there
            // is none. A NULL Duration reads as 0, and the stored double is narrowed to float.
            var reader = CreateCommand(connection,
                "SELECT TOP 1 Id, Started, StartedUtc, Ended, EndedUtc, Duration, RowType FROM PanelDataLostPeriodTbl WHERE CpId = @panelId ORDER BY Id DESC",
                ("@panelId", panelId)).ExecuteReader();
            try
            {
                if (!reader.Read())
                {
                    return null;
                }

                return new DataLostPeriod
                {
                    Id = reader.GetInt32(0),
                    PanelId = panelId,
                    Started = reader.GetDateTime(1),
                    StartedUtc = reader.GetDateTime(2),
                    Ended = reader.IsDBNull(3) ? null : reader.GetDateTime(3),
                    EndedUtc = reader.IsDBNull(4) ? null : reader.GetDateTime(4),
                    Duration = reader.IsDBNull(5) ? 0 : (float)reader.GetDouble(5),
                    RowType = (DataLostPeriodTypes)reader.GetInt32(6)
                };
            }
            finally
            {
                reader.Close();
            }
        }

        public void SaveDataLostPeriod(IDataLostPeriod dataLostPeriod)
        {
            var values = new (string Name, object Value)[]
            {
                ("@panelId", dataLostPeriod.PanelId), ("@started", dataLostPeriod.Started), ("@startedUtc", dataLostPeriod.StartedUtc), ("@ended", dataLostPeriod.Ended),
                ("@endedUtc", dataLostPeriod.EndedUtc), ("@duration", dataLostPeriod.Duration), ("@rowType", (int)dataLostPeriod.RowType), ("@id", dataLostPeriod.Id)
            };
            // An Id of 0 marks a new period: it is inserted and the generated Id is written back
            // onto the object, so saving it again updates that row. Any other Id updates the row
            // with that Id, CpId included, and an Id with no row changes nothing.
            if (dataLostPeriod.Id == 0)
            {
                dataLostPeriod.Id = Convert.ToInt32(ExecuteScalar("INSERT INTO PanelDataLostPeriodTbl (CpId, Started, StartedUtc, Ended, EndedUtc, Duration, RowType) " +
                    "VALUES (@panelId, @started, @startedUtc, @ended, @endedUtc, @duration, @rowType); SELECT SCOPE_IDENTITY()", values));
            }
            else
            {
                ExecuteNonQuery("UPDATE PanelDataLostPeriodTbl SET CpId = @panelId, Started = @started, StartedUtc = @startedUtc, Ended = @ended, EndedUtc = @endedUtc, " +
                    "Duration = @duration, RowType = @rowType WHERE Id = @id", values);
            }
        }

        /// <summary>
        /// Only the newest row matters here. If it is still open (no Ended), no new row is made:
        /// its start is moved to the new start when isOverride is set or the two UTC starts are at
        /// most minutesToOverride apart, and otherwise it is left alone. For example, with an open
        /// start of 10:00 and a window of 5, a new start of 10:04 replaces it, while 10:10 changes
        /// nothing. A row with OutOfHomeCreated status is inserted only when there is no row or the
        /// newest is closed.
        /// </summary>
        public void UpdateOrCreateOOHRecord(int panelId, int deviceId, DateTime startedUtc, DateTime started, bool isOverride, int? minutesDelta, int minutesToOverride)
        {
            var latest = GetLatestOutOfHomeRecord(panelId);
            if (latest != null && latest.Ended == null)
            {
                if (isOverride || Math.Abs((latest.StartedUtc - startedUtc).TotalMinutes) <= minutesToOverride)
                {
                    ExecuteNonQuery("UPDATE PanelOutOfHomeTbl SET Started = @started, StartedUtc = @startedUtc WHERE Id = @id", ("@started", started), ("@startedUtc", startedUtc), ("@id", latest.Id));
                }

                return;
            }

            ExecuteNonQuery("INSERT INTO PanelOutOfHomeTbl (CpId, DeviceId, Started, StartedUtc, StatusId) VALUES (@panelId, @deviceId, @started, @startedUtc, @statusId)",
                ("@panelId", panelId), ("@deviceId", deviceId), ("@started", started), ("@startedUtc", startedUtc), ("@statusId", (int)OutOfHomeStatusTypes.OutOfHomeCreated));
        }

        /// <summary>
        /// Derives the end time and closes the newest out-of-home row. The UTC end is endTimeUtc,
        /// or the current UTC time, minus minutesDelta. For example, 12:00 with a delta of 3 gives
        /// 11:57. The local end is endTime minus the delta; without endTime it is the shifted UTC
        /// end plus timezoneOffset minutes, so an offset of 120 gives 13:57.
        /// </summary>
        public void GetLastRowAndCloseIfNeeded(int panelId, bool isRestored, DateTime? endTime, DateTime? endTimeUtc, int? minutesDelta, bool isOverride, int minutesToOverride, int timezoneOffset)
        {
            // The end moves back by the correction window, as the start does.
            var endedUtc = (endTimeUtc ?? DateTime.UtcNow).AddMinutes(-(minutesDelta ?? 0));
            var ended = endTime?.AddMinutes(-(minutesDelta ?? 0)) ?? endedUtc.AddMinutes(timezoneOffset);
            var latest = GetLatestOutOfHomeRecord(panelId);
            // An open newest row is always closed. A closed one is re-closed only when isOverride
            // is set or its UTC end is within minutesToOverride of the new one. For example, with
            // a stored end of 11:00 and a window of 5, a new end of 11:03 overwrites it, while
            // 11:20 returns without change.
            if (latest == null || (latest.Ended != null && !isOverride && Math.Abs((latest.EndedUtc.Value - endedUtc).TotalMinutes) > minutesToOverride))
            {
                return;
            }

            // Duration is in seconds between the local times, so a start of 13:00 and an end of
            // 13:57 store 3420. The status records whether the end came from a restore.
            ExecuteNonQuery("UPDATE PanelOutOfHomeTbl SET Ended = @ended, EndedUtc = @endedUtc, Duration = @duration, StatusId = @statusId WHERE Id = @id",
                ("@ended", ended), ("@endedUtc", endedUtc), ("@duration", (ended - latest.Started).TotalSeconds),
                ("@statusId", (int)(isRestored ? OutOfHomeStatusTypes.OutOfHomeCompleteEndRestored : OutOfHomeStatusTypes.OutOfHomeComplete)), ("@id", latest.Id));
        }

        /// <summary>
        /// Processes the records in array order. Each one looks for the panel's newest row whose
        /// UTC start lies within minutesToOverride on either side, bounds included; for example, a
        /// start of 08:00 with a window of 10 searches 07:50 to 08:10. A match is overwritten
        /// (device, times, duration and status), and otherwise the record is inserted, so a later
        /// record can match a row that an earlier one just added.
        /// </summary>
        public void SaveNewPanelOutOfHomeRecords(IOutOfHomeRecord[] records, int minutesToOverride)
        {
            foreach (var record in records)
            {
                var values = new (string Name, object Value)[]
                {
                    ("@panelId", record.CpId), ("@deviceId", record.DeviceId), ("@started", record.Started), ("@startedUtc", record.StartedUtc), ("@ended", record.Ended),
                    ("@endedUtc", record.EndedUtc), ("@duration", record.Duration), ("@statusId", (int)record.StatusId),
                    ("@from", record.StartedUtc.AddMinutes(-minutesToOverride)), ("@to", record.StartedUtc.AddMinutes(minutesToOverride))
                };
                var id = ExecuteScalar("SELECT TOP 1 Id FROM PanelOutOfHomeTbl WHERE CpId = @panelId AND StartedUtc >= @from AND StartedUtc <= @to ORDER BY Id DESC", values);
                if (id == null)
                {
                    ExecuteNonQuery("INSERT INTO PanelOutOfHomeTbl (CpId, DeviceId, Started, StartedUtc, Ended, EndedUtc, Duration, StatusId) " +
                        "VALUES (@panelId, @deviceId, @started, @startedUtc, @ended, @endedUtc, @duration, @statusId)", values);
                }
                else
                {
                    // The found Id is added as @id for the UPDATE only, and the matched row keeps
                    // its CpId.
                    ExecuteNonQuery("UPDATE PanelOutOfHomeTbl SET DeviceId = @deviceId, Started = @started, StartedUtc = @startedUtc, Ended = @ended, EndedUtc = @endedUtc, " +
                        "Duration = @duration, StatusId = @statusId WHERE Id = @id", values.Append(("@id", id)).ToArray());
                }
            }
        }

        /// <summary>
        /// Returns the panel's newest out-of-home row by Id, or null. The start and end methods
        /// compare against it.
        /// </summary>
        private static PanelOutOfHomeRecordRow GetLatestOutOfHomeRecord(int panelId)
        {
            using var connection = OpenConnection();
            var reader = CreateCommand(connection, "SELECT TOP 1 Id, Started, StartedUtc, Ended, EndedUtc FROM PanelOutOfHomeTbl WHERE CpId = @panelId ORDER BY Id DESC", ("@panelId", panelId)).ExecuteReader();
            try
            {
                return reader.Read()
                    ? new PanelOutOfHomeRecordRow(reader.GetInt32(0), reader.GetDateTime(1), reader.GetDateTime(2), reader.IsDBNull(3) ? null : reader.GetDateTime(3), reader.IsDBNull(4) ? null : reader.GetDateTime(4))
                    : null;
            }
            finally
            {
                reader.Close();
            }
        }

        /// <summary>
        /// DBNull stands for no value and becomes null; anything else is converted to a date.
        /// </summary>
        private static DateTime? ToDateTime(object value)
        {
            return value == DBNull.Value ? null : Convert.ToDateTime(value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// A row snapshot kept inside this class for comparing start and end times.
        /// </summary>
        private record PanelOutOfHomeRecordRow(int Id, DateTime Started, DateTime StartedUtc, DateTime? Ended, DateTime? EndedUtc);
    }
}
