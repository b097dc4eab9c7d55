using System;

namespace WeR.Infrastructure.Interfaces.Panel
{
    /// <summary>
    /// Stores the hourly wear compliance of a raw-data report.
    /// </summary>
    public interface IResidentHourlyEpaComplianceRecordsHandler
    {
        /// <returns>true when the tracker has not been worn for longer than the account allows</returns>
        bool CheckEpaComplianceAndSaveAlertData(int deviceId, DateTime endTime, string compliance, int? firstSteps, int? secondSteps, int? thirdSteps, string panelAccount);
    }
}
