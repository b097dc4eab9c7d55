using System;

namespace WeR.Infrastructure.Interfaces.Panel
{
    /// <summary>
    /// A device's step count in one hour, over MinutePartOfHour minutes of it.
    /// </summary>
    public interface IResidentHourlyStep
    {
        int Id { get; set; }

        int PanelId { get; set; }

        int DeviceNumber { get; set; }

        int DeviceFamily { get; set; }

        DateTime DailyHour { get; set; }

        int MinutePartOfHour { get; set; }

        int? StepCount { get; set; }

        DateTime PanelTime { get; set; }

        DateTime PanelUTCTime { get; set; }

        DateTime ServerTime { get; set; }

        DateTime ServerUTCTime { get; set; }
    }
}
