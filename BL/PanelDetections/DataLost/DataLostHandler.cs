/*
 * Tracks periods when a panel's data was lost, as IDataLostPeriod objects resolved from the IoC
 * container and saved through the panels data manager. A start call opens a period unless the
 * latest one is still open, and an end call closes the latest period and sets its duration.
 * HandleDataLostStartToEnd writes a complete period in a single call.
 */
using System;
using PostSharp.Patterns.Diagnostics;
using WeR.Infrastructure.Enums;
using WeR.Infrastructure.Infrastructure.Ioc;
using WeR.Infrastructure.Interfaces.Panel;

namespace BL.PanelDetections.DataLost
{
    public class DataLostHandler : IDataLostHanlder
    {
        private IPanelsDataManagerAdl _dal;
        public DataLostHandler(IPanelsDataManagerAdl  panelsDataManagerAdl)
        {
            _dal = panelsDataManagerAdl;
        }

        [Log]
        public PanelLatestDetection GetLatestDetectionForPanel(int panelId)
        {
            return _dal.GetLatestDetectionForPanel(panelId);
        }

        [Log]
        public void HandleDataLostStart(int panelId, DateTime startTime, DateTime startTimeUtc, DataLostPeriodTypes rowType)
        {
            IDataLostPeriod record = _dal.GetPanelLatestDataLostPeriod(panelId);

            // A new period is opened only when the panel has none or its latest one has ended, so
            // a repeated start while a period is open keeps the first start time.
            if (record == null || record.Ended != null)
            {
                IDataLostPeriod dataLostPeriod = IocManager.Instance.Resolve<IDataLostPeriod>();
                dataLostPeriod.PanelId = panelId;
                dataLostPeriod.Started = startTime;
                dataLostPeriod.StartedUtc = startTimeUtc;
                dataLostPeriod.RowType = rowType;
                _dal.SaveDataLostPeriod(dataLostPeriod);
            }
        }

        [Log]
        public void HandleDataLostEnd(int panelId, DateTime endTime, DateTime endTimeUtc)
        {
            IDataLostPeriod record = _dal.GetPanelLatestDataLostPeriod(panelId);

            // The latest record is updated whether or not it already has an end time.
            if (record != null)
            {
                record.Ended = endTime;
                record.EndedUtc = endTimeUtc;
                // Duration is measured in seconds from the local times, not the UTC ones; for
                // example, a start of 10:00:00 and an end of 10:02:30 give 150.
                record.Duration = (float)(endTime - record.Started).TotalSeconds;
                _dal.SaveDataLostPeriod(record);
            }
        }

        [Log]
        public void HandleDataLostStartToEnd(int panelId, DateTime startTime, DateTime startTimeUtc, DateTime endTime, DateTime endTimeUtc, DataLostPeriodTypes rowType)
        {
            // No existing period is checked here, so every call adds a new, already closed record.
            IDataLostPeriod dataLostPeriod = IocManager.Instance.Resolve<IDataLostPeriod>();
            dataLostPeriod.PanelId = panelId;
            dataLostPeriod.Started = startTime;
            dataLostPeriod.StartedUtc = startTimeUtc;
            dataLostPeriod.Ended = endTime;
            dataLostPeriod.EndedUtc = endTimeUtc;
            dataLostPeriod.Duration = (float)(endTime - startTime).TotalSeconds;
            dataLostPeriod.RowType = rowType;
            _dal.SaveDataLostPeriod(dataLostPeriod);
        }
    }


}
