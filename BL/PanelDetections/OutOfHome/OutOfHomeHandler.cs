/*
 * Records out-of-home periods for panels and hands every write to the panel data manager. Start
 * events shift their times back by an optional minutes delta before they are stored. End events
 * first find the panel's time-zone offset if the caller gave none, then close the last row. A
 * batch of records closes any open period when its first record is not out-of-home, then pairs the
 * remaining records into intervals. Each data-manager write also receives the minutes threshold
 * read from the system parameters.
 */
using PostSharp.Aspects;
using System;
using System.Collections.Generic;
using System.Linq;
using WeR.Infrastructure.Entites.TimeZone;
using WeR.Infrastructure.Interfaces.Panel;
using WeR.Infrastructure.Interfaces.TimeZone;
using WeR.Infrastructure.Logging;
using WeR.Infrastructure.SystemParameters;

namespace BL.PanelDetections.OutOfHome
{
    public class OutOfHomeHandler : IOutOfHomeHanlder
    {
        private IPanelsDataManagerAdl _dal;
        private readonly ISystemParametersManager _systemParametersManager;
        private readonly ITimeZoneEventHandler _timeZoneEventHandler;

        private readonly Logger _logger =
            new Logger(typeof(WeR.DataAccess.PanelsDataManagerAdl),
                       WeR.Infrastructure.Logging.Entites.WeRLogicalUnit.BllPanel);

        public OutOfHomeHandler(IPanelsDataManagerAdl panelsDataManagerAdl,
                                ISystemParametersManager systemParametersManager,
                                ITimeZoneEventHandler timeZoneEventHandler)
        {
            _dal = panelsDataManagerAdl;
            _systemParametersManager = systemParametersManager;
            _timeZoneEventHandler = timeZoneEventHandler;
        }

        [LogAspect(true, true, true)]
        [WeRExceptionHandler(true)]
        public bool ShouldSendOutOfHomeConfigCommand(int panelId)
        {
            // Returns true only when the panel's service package is the VisionPanel value; every
            // other package gives false.
            return _dal.GetPanelServicePackage(panelId) == LORRITOR.Zeus.Core.Model.Enums.PanelServicePackages.VisionPanel;
        }

        [LogAspect(true, true, true)]
        [WeRExceptionHandler(true)]
        public int GetMinutesBetweenTimeInTheEventAndFile()
        {
            int minutesBetweenTimeInTheEventAndFileOOHRecordsToDecideIfOverride;

            // The integer arrives through the out argument, and that argument is what the method
            // returns; the value is read again on every call, with no caching.
            _systemParametersManager.Get<int>(new SystemParameterKey("MinutesBetweenTimeInTheEventAndFileOOHRecordsToDecideIfOverride"),
                                                                      out minutesBetweenTimeInTheEventAndFileOOHRecordsToDecideIfOverride);
            return minutesBetweenTimeInTheEventAndFileOOHRecordsToDecideIfOverride;

        }

        [LogAspect(true, true, true)]
        [WeRExceptionHandler(true)]
        public void HandleOutOfHomeStart(int panelId, int deviceNumber, DateTime startTime, DateTime startTimeUtc, bool isOverride = false, int? minutesDelta = null)
        {
            // Null and zero both leave the times as given. With a delta of 5, a start of 10:07
            // becomes 10:02, and the UTC time moves by the same 5 minutes.
            if (minutesDelta != null && minutesDelta != 0)
            {
                startTime = startTime.AddMinutes(-(double)minutesDelta);
                startTimeUtc = startTimeUtc.AddMinutes(-(double)minutesDelta);
            }
            // The unshifted delta is passed along with the shifted times, so the data manager
            // receives both.
            _dal.UpdateOrCreateOOHRecord(panelId, deviceNumber, startTimeUtc, startTime, isOverride, minutesDelta, GetMinutesBetweenTimeInTheEventAndFile());
        }

        [LogAspect(true, true, true)]
        [WeRExceptionHandler(true)]
        public void HandleOutOfHomeEnd(int panelId, bool isRestored, DateTime? endTime = null, DateTime? endTimeUtc = null, int? minutesDelta = null, bool isOverride = false, int? timezoneOffSet = null)
        {
            // The offset is only looked up when the caller did not supply one; the panel's
            // time-zone data then provides it.
            if (timezoneOffSet == null)
            {
                TimeInfo timeInfo = _timeZoneEventHandler.HandleEventTimeZone(panelId);
                timezoneOffSet = timeInfo.OffsetFromUtc;
            }

            // Null end times are forwarded as they are, so the data manager decides how to close
            // the row when no end time is known.
            _dal.GetLastRowAndCloseIfNeeded(panelId, isRestored,endTime, endTimeUtc, minutesDelta, isOverride, GetMinutesBetweenTimeInTheEventAndFile(), (int)timezoneOffSet);
        }

        [LogAspect(true, true, true)]
        [WeRExceptionHandler(true)]
        public void HandleOutOfHomeRecordList(IOOHBlock oohBlock)
        {
            // An empty batch does nothing.
            IOOHData oohDataFirstRecord = oohBlock.OOHRecords.FirstOrDefault();
            if (oohDataFirstRecord != null)
            {
                // A first record that is not out-of-home ends a period already stored for the
                // panel. It closes that row with isRestored false, using the record's own times
                // and an offset looked up for the panel.
                if (!oohDataFirstRecord.IsOutOfHome)
                {
                    HandleOutOfHomeEnd(oohBlock.PanelId, false, oohDataFirstRecord.LocalDateTime,
                        oohDataFirstRecord.UtcDateTime);

                    // The first record is removed by reference comparison, and the rest of the
                    // batch is then paired from its new start.
                    PairRecordsToOneIOutOfHomeRecordAndSaveToDB(oohBlock.OOHRecords.Where(o => o != oohDataFirstRecord).ToArray(), oohBlock.PanelId);
                }
                else
                {
                    PairRecordsToOneIOutOfHomeRecordAndSaveToDB(oohBlock.OOHRecords, oohBlock.PanelId);
                }
            }
        }


        [LogAspect(true, true, true)]
        [WeRExceptionHandler(true)]
        private void PairRecordsToOneIOutOfHomeRecordAndSaveToDB(IOOHData[] oohRecordsToSave, int cpId)
        {
            List<IOutOfHomeRecord> iOutOfHomeRecords = new List<IOutOfHomeRecord>();
            // Records are taken two at a time, in array order. For r0 to r4, this gives closed
            // pairs (r0,r1) and (r2,r3), then r4 on its own as an open row.
            for (int i = 0; i < oohRecordsToSave.Length; i++)
            {
                // A pair is only formed when the current record has a successor.
                if (oohRecordsToSave.Length > i + 1)
                {
                    var oohDataStatusIsIn = oohRecordsToSave[i];
                    var oohDataStatusIsOut = oohRecordsToSave[i + 1];
                    // Duration is the gap between the two local times in seconds: 10:00 to 10:30
                    // gives 1800. DeviceId is always 0 for rows built from a batch.
                    iOutOfHomeRecords.Add(new PanelOutOfHomeRecord()
                    {
                        CpId = cpId,
                        DeviceId = 0,
                        Started = (DateTime)oohDataStatusIsIn.LocalDateTime,
                        StartedUtc = oohDataStatusIsIn.UtcDateTime,
                        Ended = oohDataStatusIsOut.LocalDateTime,
                        EndedUtc = oohDataStatusIsOut.UtcDateTime,
                        Duration = (float)(((DateTime)oohDataStatusIsOut.LocalDateTime) - (DateTime)oohDataStatusIsIn.LocalDateTime).TotalSeconds,
                        StatusId = LORRITOR.Zeus.Core.Model.Enums.OutOfHomeStatusTypes.Closed
                    });
                    // Skips the record just used as the pair's end, so the loop moves to the next
                    // unpaired record.
                    i++;
                }
                else
                {
                    // A trailing unpaired record becomes an open row with no end time and no
                    // duration.
                    iOutOfHomeRecords.Add(new PanelOutOfHomeRecord()
                    {
                        CpId = cpId,
                        DeviceId = 0,
                        Started = (DateTime)oohRecordsToSave[i].LocalDateTime,
                        StartedUtc = oohRecordsToSave[i].UtcDateTime,
                        StatusId = LORRITOR.Zeus.Core.Model.Enums.OutOfHomeStatusTypes.Open
                    });
                }
            }
            // All rows are saved in one call, together with the minutes threshold.
            try
            {
                _dal.SaveNewPanelOutOfHomeRecords(iOutOfHomeRecords.ToArray(), GetMinutesBetweenTimeInTheEventAndFile());
            }
            catch (Exception err)
            {
                // A failed save is logged with the rows that were being written, and the exception
                // is not rethrown from this method.
                _logger.Error(err, "SavePanelOutOfHomeRecords", iOutOfHomeRecords);
            }
        }

        [LogAspect(true, true, true)]
        [WeRExceptionHandler(true)]
        private PanelOutOfHomeRecord CreateNewRow(int panelId,
                                                          int deviceId,
                                                          DateTime startTime,
                                                          DateTime startTimeUtc,
                                                          LORRITOR.Zeus.Core.Model.Enums.OutOfHomeStatusTypes outOfHomeStatus,

                                                          int? duration = null,
                                                          DateTime? endTime = null,
                                                          DateTime? endTimeUTC = null)
        {

            // Only copies the arguments into a record; optional values left out stay null.
            return new PanelOutOfHomeRecord
            {
                CpId = panelId,
                DeviceId = deviceId,
                Started = startTime,
                StartedUtc = startTimeUtc,
                StatusId = outOfHomeStatus,
                Duration = duration,
                Ended = endTime,
                EndedUtc = endTimeUTC,
            };
        }

        [LogAspect(true, true, true)]
        [WeRExceptionHandler(true)]
        private int GetValueFromSystemParameterTable()
        {
            // Stays 0 when no definition is found or its value does not parse as an integer, since
            // TryParse writes 0 on failure.
            int minutsToDefine = 0;

            // Uses the same parameter name as GetMinutesBetweenTimeInTheEventAndFile, but loads
            // the definition under a "default" caller and takes the first match.
            SystemParameterKey m_systemParameterKey = new SystemParameterKey
            {
                CallerIdentifier = "default",
                CallerName = "default",
                ParameterKey = "MinutesBetweenTimeInTheEventAndFileOOHRecordsToDecideIfOverride"
            };

            SystemParameterData d = new SystemParameterData
            {
                SystemParameterKey = m_systemParameterKey,
            };
            var val = _systemParametersManager.LoadDefenition(d).FirstOrDefault();
            if (val != null)
            {
                int.TryParse(val.Value, out minutsToDefine);
            }
            return minutsToDefine;

        }

    }
}
