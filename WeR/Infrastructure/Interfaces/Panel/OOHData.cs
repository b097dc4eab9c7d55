using System;

namespace WeR.Infrastructure.Interfaces.Panel
{
    /// <summary>
    /// An out-of-home record as the panel sends it: a UTC time stamp in single bytes, the year
    /// counted from 2000.
    /// </summary>
    public class OOHData : IOOHData
    {
        public int Year { get; set; }

        public int Month { get; set; }

        public int Day { get; set; }

        public int Hours { get; set; }

        public int Minutes { get; set; }

        public int Seconds { get; set; }

        public bool IsOutOfHome { get; set; }

        public DateTime UtcDateTime => new DateTime(2000 + Year, Month, Day, Hours, Minutes, Seconds, DateTimeKind.Utc);

        public DateTime? LocalDateTime { get; set; }
    }
}
