using System;

namespace WeR.Infrastructure.Interfaces.Panel
{
    /// <summary>
    /// Records the periods in which the resident is out of home.
    /// </summary>
    public interface IOutOfHomeHanlder
    {
        void HandleOutOfHomeStart(int panelId, int deviceNumber, DateTime startTime, DateTime startTimeUtc, bool isOverride = false, int? minutesDelta = null);

        void HandleOutOfHomeEnd(int panelId, bool isRestored, DateTime? endTime = null, DateTime? endTimeUtc = null, int? minutesDelta = null, bool isOverride = false, int? timezoneOffSet = null);

        void HandleOutOfHomeRecordList(IOOHBlock oohBlock);
    }
}
