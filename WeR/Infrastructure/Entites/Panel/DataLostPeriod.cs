/*
 * Holds one period for a panel: a start, and an end that stays null until set, each in local and
 * UTC time, plus a duration and a row type.
 */
using System;
using WeR.Infrastructure.Enums;
using WeR.Infrastructure.Interfaces.Panel;

namespace WeR.Infrastructure.Entites.Panel
{
    public class DataLostPeriod : IDataLostPeriod
    {
        public int Id { get; set; }

        public int PanelId { get; set; }

        public DateTime Started { get; set; }

        public DateTime StartedUtc { get; set; }

        public DateTime? Ended { get; set; }

        public DateTime? EndedUtc { get; set; }

        public float Duration { get; set; }

        public DataLostPeriodTypes RowType { get; set; }
    }
}
