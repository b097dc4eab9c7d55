using System;

namespace WeR.Infrastructure.Interfaces.Panel
{
    /// <summary>
    /// The out-of-home block of an activity file: the resident's state when the file was written
    /// (OutOfHomeStatus, from OutOfHomeTime) and the records of leaving and coming back (OOHBytes,
    /// OOHCount bytes, decoded into OOHRecords).
    /// </summary>
    public interface IOOHBlock
    {
        bool HasOOH { get; set; }

        int PanelId { get; set; }

        int? TimeZoneId { get; set; }

        bool? OutOfHomeStatus { get; set; }

        DateTime? OutOfHomeTime { get; set; }

        DateTime? OutOfHomeUtcTime { get; set; }

        int OOHCount { get; set; }

        byte[] OOHBytes { get; set; }

        IOOHData[] OOHRecords { get; set; }
    }
}
