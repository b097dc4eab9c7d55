/*
 * Turns a hex-encoded 24-bit wear mask for a device into 24 hourly compliance records ending at a
 * given hour, saves them through the data-access dependency, then asks that dependency whether
 * non-compliance has lasted past the panel account's notification window.
 * CheckEpaComplianceAndSaveAlertData drives the flow: ParseComplianceRecords splits the mask into
 * three 8-hour blocks, and ParseComplianceRecordsPeriod builds one record per hour for each block.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using WeR.Infrastructure.Aspects;
using WeR.Infrastructure.Interfaces.Panel;
using Infrastructure = WeR.Infrastructure.Infrastructure;

namespace BL.PanelDetections.HourlySteps
{
    public class ResidentHourlyEpaComplianceRecordsHandler : IResidentHourlyEpaComplianceRecordsHandler
    {
      
        private readonly IResidentHourlyEpaComplianceRecordsDataAccess _residentHourlyEpaComplianceRecordsDataAccess;

        public ResidentHourlyEpaComplianceRecordsHandler( IResidentHourlyEpaComplianceRecordsDataAccess residentHourlyEpaComplianceRecordsDataAccess)
        {
            _residentHourlyEpaComplianceRecordsDataAccess = residentHourlyEpaComplianceRecordsDataAccess;
        }

        /// <summary>
        /// Returns false without saving when compliance is empty, and false when the notification
        /// window cannot be read; otherwise the result is the threshold check's verdict.
        /// </summary>
        [TrackExceptionAspect(DoNotThrow = true,ReturnValue = false)]
        public bool CheckEpaComplianceAndSaveAlertData(int deviceId, DateTime endTime, string compliance,
            int? firstSteps, int? secondSteps, int? thirdSteps, string panelAccount)
        {
            if (string.IsNullOrEmpty(compliance))
                return false;

            IList<IResidentHourlyEpaComplianceRecord> complianceRecords =
                ParseComplianceRecords(deviceId, endTime, compliance, firstSteps, secondSteps, thirdSteps);
            
            // Records stay saved even if the notification window lookup below then fails.
            _residentHourlyEpaComplianceRecordsDataAccess.SaveHourlyEpaComplianceRecords(complianceRecords);

            int noComplianceTimeInHours;
            if (!_residentHourlyEpaComplianceRecordsDataAccess.GetComplianceNotificationInHours(panelAccount, out noComplianceTimeInHours))
                return false;

            return _residentHourlyEpaComplianceRecordsDataAccess.IsNonComplianceThresholdPassed(deviceId, endTime, noComplianceTimeInHours);
        }
                
        [TrackExceptionAspect(DoNotThrow = true, ReturnValue = null)]
        public List<IResidentHourlyEpaComplianceRecord> ParseComplianceRecords(int deviceId, DateTime endTime, string compliance, int? firstSteps,
           int? secondSteps, int? thirdSteps)
        {
            var result = new List<IResidentHourlyEpaComplianceRecord>();
            // More than eight hex digits overflow int and throw; bits above the lowest 24 are
            // dropped by the Take below.
            int complianceByte = int.Parse(compliance, NumberStyles.HexNumber);
            // BitArray lists bits least significant first, so index 0 is bit 0 of the parsed
            // value.
            bool[] complianceList = new BitArray(new[] { complianceByte }).Cast<bool>().ToArray().Take(24).ToArray();

            // The top byte (bits 16-23) is the oldest block and the lowest byte the newest; for
            // "FF0001", first8 is all true, second8 all false, and third8 true only at index 0.
            bool[] first8 = complianceList.Skip(16).Take(8).ToArray();
            bool[] second8 = complianceList.Skip(8).Take(8).ToArray();
            bool[] third8 = complianceList.Take(8).ToArray();

            // With endTime at 23:00 the blocks end at 07:00, 15:00 and 23:00, covering 00:00
            // through 23:00.
            var first8Records = ParseComplianceRecordsPeriod(deviceId, endTime.AddHours(-16), first8, firstSteps);
            var second8Records = ParseComplianceRecordsPeriod(deviceId, endTime.AddHours(-8), second8, secondSteps);
            var third8Records = ParseComplianceRecordsPeriod(deviceId, endTime, third8, thirdSteps);

            result.AddRange(first8Records);
            result.AddRange(second8Records);
            result.AddRange(third8Records);

            // Descending order puts the endTime hour first and endTime minus 23 hours last.
            return result.OrderByDescending(o=>o.DailyHour).ToList();
        }

        /// <summary>
        /// A null step count marks a block as unreported, so its hours get Worn null instead of the
        /// bit values.
        /// </summary>
        [TrackExceptionAspect(DoNotThrow = true, ReturnValue = null)]
        private List<IResidentHourlyEpaComplianceRecord> ParseComplianceRecordsPeriod(int deviceId, DateTime periodendEndTime, bool[] compliance, int? stepCount)
        {
            var result = new List<IResidentHourlyEpaComplianceRecord>();

            if (stepCount != null)
            {
                for (int i = 0; i < compliance.Length; i++)
                {
                    var record = Infrastructure.Ioc.IocManager.Instance.Resolve<IResidentHourlyEpaComplianceRecord>();
                    record.DeviceId = deviceId;
                    record.Worn = compliance[i];
                    // Index 0 maps to the period end minus 7 hours and index 7 to the period end,
                    // so lower bits are earlier hours.
                    record.DailyHour = periodendEndTime.AddHours(-compliance.Length + i + 1);
                    result.Add(record);
                }
            }
            else
            {
                for (int i = 0; i < compliance.Length; i++)
                {
                    var record = Infrastructure.Ioc.IocManager.Instance.Resolve<IResidentHourlyEpaComplianceRecord>();
                    record.DeviceId = deviceId;
                    record.Worn = null;
                    // Counts backward from the period end, yielding the same eight hours as the
                    // other branch in reverse order; the caller's sort evens this out.
                    record.DailyHour = periodendEndTime.AddHours(-i);
                    result.Add(record);
                }
            }

            return result;
        }
    }
}
