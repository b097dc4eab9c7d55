/*
 * Records whether each device was worn in each hour, and checks whether a device has gone unworn
 * for as many hours as its panel account allows. GetComplianceNotificationInHours reads that hour
 * count from CpTbl. IsNonComplianceThresholdPassed then counts the stored not-worn hours against
 * it.
 */
using System;
using System.Collections.Generic;
using WeR.Infrastructure.Interfaces.Panel;

namespace WeR.DataAccess
{
    public class ResidentHourlyEpaComplianceRecordsDataAccess : DataAccessBase, IResidentHourlyEpaComplianceRecordsDataAccess
    {
        /// <summary> A record of a device's hour that is stored already is updated. </summary>
        public void SaveHourlyEpaComplianceRecords(IList<IResidentHourlyEpaComplianceRecord> records)
        {
            // One timestamp is taken for the whole batch, so every row written in this call gets
            // the same CreatedUTC and UpdatedUTC.
            var now = DateTime.UtcNow;
            foreach (var record in records)
            {
                var values = new (string Name, object Value)[] { ("@deviceId", record.DeviceId), ("@dailyHour", record.DailyHour), ("@worn", record.Worn), ("@now", now) };
                // This is an upsert. The update runs first, and only when it affects zero rows is
                // the row inserted, with the same parameters.
                if (ExecuteNonQuery("UPDATE ResidentHourlyEpaComplianceTbl SET Worn = @worn, UpdatedUTC = @now WHERE DeviceId = @deviceId AND DailyHour = @dailyHour", values) == 0)
                {
                    ExecuteNonQuery("INSERT INTO ResidentHourlyEpaComplianceTbl (DeviceId, DailyHour, Worn, CreatedUTC, UpdatedUTC) VALUES (@deviceId, @dailyHour, @worn, @now, @now)", values);
                }
            }
        }

        public bool GetComplianceNotificationInHours(string panelAccount, out int noComplianceTimeInHours)
        {
            var value = ExecuteScalar("SELECT EpaComplianceNotificationInHours FROM CpTbl WHERE Account = @account", ("@account", panelAccount));
            // When the lookup gives null, the out value is 0 and the method returns false.
            noComplianceTimeInHours = value == null ? 0 : Convert.ToInt32(value);
            return value != null;
        }

        /// <returns>true when each of the hours up to endTime is stored as not worn</returns>
        public bool IsNonComplianceThresholdPassed(int deviceId, DateTime endTime, int noComplianceTimeInHours)
        {
            // The window is open at the start and closed at the end. Example: endTime 10:00 with 3
            // hours counts rows after 07:00 up to and including 10:00. Hours with no stored row
            // are not counted as unworn.
            var notWornHours = ExecuteScalar("SELECT COUNT(*) FROM ResidentHourlyEpaComplianceTbl WHERE DeviceId = @deviceId AND Worn = 0 AND DailyHour > @from AND DailyHour <= @endTime",
                ("@deviceId", deviceId), ("@from", endTime.AddHours(-noComplianceTimeInHours)), ("@endTime", endTime));
            // A threshold of zero or less always gives false, whatever the count.
            return noComplianceTimeInHours > 0 && Convert.ToInt32(notWornHours) >= noComplianceTimeInHours;
        }
    }
}
