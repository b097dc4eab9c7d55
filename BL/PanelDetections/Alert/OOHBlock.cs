/*
 * Data holder for a panel's out-of-home block: its flag, status and times, plus the record count
 * with the raw bytes and the parsed records.
 */
using System;
using WeR.Infrastructure.Interfaces.Panel;

namespace BL.PanelDetections.Alert
{
    public class OOHBlock : IOOHBlock
    {
        public bool HasOOH { get; set; }

        public int PanelId { get; set; }

        public int? TimeZoneId { get; set; }

        public bool? OutOfHomeStatus { get; set; }

        public DateTime? OutOfHomeTime { get; set; }

        public DateTime? OutOfHomeUtcTime { get; set; }

        public int OOHCount { get; set; }

        public byte[] OOHBytes { get; set; }

        public IOOHData[] OOHRecords { get; set; }
    }
}
