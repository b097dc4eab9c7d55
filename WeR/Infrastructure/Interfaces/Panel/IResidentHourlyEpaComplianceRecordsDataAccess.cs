using System;
using System.Collections.Generic;

namespace WeR.Infrastructure.Interfaces.Panel
{
    /// <summary>
    /// Data access for the hourly wear compliance of activity trackers.
    /// </summary>
    public interface IResidentHourlyEpaComplianceRecordsDataAccess
    {
        void SaveHourlyEpaComplianceRecords(IList<IResidentHourlyEpaComplianceRecord> records);

        /// <returns>false when the account has no notification window set</returns>
        bool GetComplianceNotificationInHours(string panelAccount, out int noComplianceTimeInHours);

        bool IsNonComplianceThresholdPassed(int deviceId, DateTime endTime, int noComplianceTimeInHours);
    }
}
