using System;
using WeR.Infrastructure.Entites.TimeZone;

namespace WeR.Infrastructure.Interfaces.Panel
{
    /// <summary>
    /// Spreads the step counts of a raw-data report over the hours they cover.
    /// </summary>
    public interface IResidentHourlyStepRecordHandler
    {
        void SaveAlertData(int panelId, DateTime endTime, int? firstPeriodSteps, int? secondPeriodSteps, int? thirdPeriodSteps, TimeInfo timeInfo, int deviceNumber, int deviceFamily);
    }
}
