using System;
using System.Collections.Generic;

namespace WeR.Infrastructure.Interfaces.Panel
{
    /// <summary>
    /// Data access for a device's hourly step counts.
    /// </summary>
    public interface IResidentHourlyStepRecordDataAccess
    {
        /// <returns>the stored hours from firstHour through lastHour</returns>
        List<IResidentHourlyStep> GetResidentHours(int panelId, DateTime firstHour, DateTime lastHour, int deviceNumber, int deviceFamily);

        /// <summary> Adds the new hours and updates the stored ones. </summary>
        void SaveStepCounts(List<IResidentHourlyStep> steps);
    }
}
