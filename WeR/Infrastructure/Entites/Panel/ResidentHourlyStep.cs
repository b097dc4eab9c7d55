/*
 * Holds one step count, which may be null, for a panel device within an hour, placed by the hour
 * and a minute part, with times on the panel's and the server's clocks, local and UTC.
 */
using System;
using WeR.Infrastructure.Interfaces.Panel;

namespace WeR.Infrastructure.Entites.Panel
{
    public class ResidentHourlyStep : IResidentHourlyStep
    {
        public int Id { get; set; }

        public int PanelId { get; set; }

        public int DeviceNumber { get; set; }

        public int DeviceFamily { get; set; }

        public DateTime DailyHour { get; set; }

        public int MinutePartOfHour { get; set; }

        public int? StepCount { get; set; }

        public DateTime PanelTime { get; set; }

        public DateTime PanelUTCTime { get; set; }

        public DateTime ServerTime { get; set; }

        public DateTime ServerUTCTime { get; set; }
    }
}
