/*
 * Reads and saves the step counts per hour and minute part for one device of a panel in
 * ResidentHourlyStepTbl. Records that GetResidentHours returns carry their Id. SaveStepCounts
 * inserts each record whose Id is 0 and writes the new identity back onto it. Every other record
 * gets an update of its minute part and step count only, so a record read, changed and saved again
 * updates its own row.
 */
using System;
using System.Collections.Generic;
using WeR.Infrastructure.Entites.Panel;
using WeR.Infrastructure.Interfaces.Panel;

namespace WeR.DataAccess
{
    public class ResidentHourlyStepRecordDataAccess : DataAccessBase, IResidentHourlyStepRecordDataAccess
    {
        /// <summary>
        /// Both ends of the hour range are included, and the panel id is matched against the CpId
        /// column.
        /// </summary>
        public List<IResidentHourlyStep> GetResidentHours(int panelId, DateTime firstHour, DateTime lastHour, int deviceNumber, int deviceFamily)
        {
            var steps = new List<IResidentHourlyStep>();
            using var connection = OpenConnection();
            var reader = CreateCommand(connection,
                "SELECT Id, DailyHour, MinutePartOfHour, StepCount, PanelTime, PanelUTCTime, ServerTime, ServerUTCTime FROM ResidentHourlyStepTbl " +
                "WHERE CpId = @panelId AND DeviceNumber = @deviceNumber AND DeviceFamily = @deviceFamily AND DailyHour >= @firstHour AND DailyHour <= @lastHour",
                ("@panelId", panelId), ("@deviceNumber", deviceNumber), ("@deviceFamily", deviceFamily), ("@firstHour", firstHour), ("@lastHour", lastHour)).ExecuteReader();
            while (reader.Read())
            {
                // Panel id, device number and device family are copied from the arguments, not
                // read from the row. A null StepCount in the table stays null.
                steps.Add(new ResidentHourlyStep
                {
                    Id = reader.GetInt32(0),
                    PanelId = panelId,
                    DeviceNumber = deviceNumber,
                    DeviceFamily = deviceFamily,
                    DailyHour = reader.GetDateTime(1),
                    MinutePartOfHour = reader.GetInt32(2),
                    StepCount = reader.IsDBNull(3) ? null : reader.GetInt32(3),
                    PanelTime = reader.GetDateTime(4),
                    PanelUTCTime = reader.GetDateTime(5),
                    ServerTime = reader.GetDateTime(6),
                    ServerUTCTime = reader.GetDateTime(7)
                });
            }

            reader.Close();
            return steps;
        }

        public void SaveStepCounts(List<IResidentHourlyStep> steps)
        {
            foreach (var step in steps)
            {
                // The insert and the update share one parameter array, and the update uses only
                // @minutePartOfHour, @stepCount and @id.
                var values = new (string Name, object Value)[]
                {
                    ("@panelId", step.PanelId), ("@deviceNumber", step.DeviceNumber), ("@deviceFamily", step.DeviceFamily), ("@dailyHour", step.DailyHour),
                    ("@minutePartOfHour", step.MinutePartOfHour), ("@stepCount", step.StepCount), ("@panelTime", step.PanelTime), ("@panelUtcTime", step.PanelUTCTime),
                    ("@serverTime", step.ServerTime), ("@serverUtcTime", step.ServerUTCTime), ("@id", step.Id)
                };
                // An Id of 0 marks a record that has never been stored.
                if (step.Id == 0)
                {
                    // SCOPE_IDENTITY() returns the identity of the row just inserted. Storing it
                    // on the record means a second save of the same object updates that row
                    // instead of inserting another.
                    step.Id = Convert.ToInt32(ExecuteScalar("INSERT INTO ResidentHourlyStepTbl (CpId, DeviceNumber, DeviceFamily, DailyHour, MinutePartOfHour, StepCount, PanelTime, PanelUTCTime, ServerTime, ServerUTCTime) " +
                        "VALUES (@panelId, @deviceNumber, @deviceFamily, @dailyHour, @minutePartOfHour, @stepCount, @panelTime, @panelUtcTime, @serverTime, @serverUtcTime); SELECT SCOPE_IDENTITY()", values));
                }
                else
                {
                    // Keys and the panel and server times stay as they were first inserted.
                    ExecuteNonQuery("UPDATE ResidentHourlyStepTbl SET MinutePartOfHour = @minutePartOfHour, StepCount = @stepCount WHERE Id = @id", values);
                }
            }
        }
    }
}
