/*
 * Records the periods in which a panel's data was lost, in both local and UTC time;
 * HandleDataLostStart opens a period, HandleDataLostEnd closes it, and HandleDataLostStartToEnd
 * stores a whole period at once.
 */
using System;
using WeR.Infrastructure.Enums;

namespace WeR.Infrastructure.Interfaces.Panel
{
    /// <summary>
    /// Records the periods in which a panel's data was lost.
    /// </summary>
    public interface IDataLostHanlder
    {
        PanelLatestDetection GetLatestDetectionForPanel(int panelId);

        void HandleDataLostStart(int panelId, DateTime startTime, DateTime startTimeUtc, DataLostPeriodTypes rowType);

        void HandleDataLostEnd(int panelId, DateTime endTime, DateTime endTimeUtc);

        void HandleDataLostStartToEnd(int panelId, DateTime startTime, DateTime startTimeUtc, DateTime endTime, DateTime endTimeUtc, DataLostPeriodTypes rowType);
    }
}
