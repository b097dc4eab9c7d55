/*
 * Decodes seven-byte point-of-sale records into PointOfSaleRecord objects and holds a block's raw
 * bytes, decoded records and first and last times. Each record carries only a day of month and a
 * time of day. Parse therefore calls GetPosaTimeStamp to take year and month from the block's
 * first and last times, then derives local and UTC stamps from the minute offset.
 */
using System;
using WeR.Infrastructure.Enums;

namespace BL.PanelDetections.Alert
{
    public class PoSABlock
    {
        public bool HasPoSA { get; set; }

        public DateTime FirstPoSaTime { get; set; }

        public DateTime LastPoSaTime { get; set; }

        public DateTime FirstPoSaUtcTime { get; set; }

        public DateTime LastPoSaUtcTime { get; set; }

        public int PoSABytesCount { get; set; }

        public byte[] PoSABytes { get; set; }

        public PointOfSaleRecord[] PoSARecords { get; set; }

        public const int NumberOfBytesInRecord = 7;

        /// <summary>
        /// Convert set of bytes to PoSa record
        /// </summary>
        public static PointOfSaleRecord Parse(byte[] poSaRecordBytes, DateTime firstRecordTime, DateTime lastRecordTime, int timeZoneOffset, bool hasTimeZone)
        {
            // A record is exactly NumberOfBytesInRecord bytes: day, hour, minute, second, sensor
            // id, flags, sequence.
            if (poSaRecordBytes.Length != NumberOfBytesInRecord)
            {
                throw new ArgumentException(string.Format("Unexpected number of bytes. Expected: {0}, received: {1}", NumberOfBytesInRecord, poSaRecordBytes.Length));
            }

            var day = poSaRecordBytes[0];
            var hours = poSaRecordBytes[1];
            var minutes = poSaRecordBytes[2];
            var seconds = poSaRecordBytes[3];

            var posaTimeStamp = GetPosaTimeStamp(firstRecordTime, lastRecordTime, day, hours, minutes, seconds);

            // With hasTimeZone set, the decoded time is treated as UTC and shifted by the offset
            // to get local time; otherwise it is treated as local and the offset is subtracted to
            // get UTC.
            var timeStamp = hasTimeZone
                ? posaTimeStamp.AddMinutes(timeZoneOffset)
                : posaTimeStamp;

            var utcTimeStamp = hasTimeZone 
                ? posaTimeStamp 
                : posaTimeStamp.AddMinutes(-timeZoneOffset);

            // The flags byte is split into its top two bits (record type) and low six bits
            // (activity type); for example, 131 gives "10000011", so type 2 and activity 3.
            var flagsBits = Convert.ToString(poSaRecordBytes[5], 2).PadLeft(8, '0');

            var typeValue = Convert.ToInt32(flagsBits.Substring(0, 2), 2);
            var activityTypeValue = Convert.ToInt32(flagsBits.Substring(2, 6), 2);

            var sequence = 0;
            if (poSaRecordBytes.Length > 6)
            {
                sequence = poSaRecordBytes[6];
            }
            return new PointOfSaleRecord
            {
                ActivitySensorId = poSaRecordBytes[4],
                TimeStamp = timeStamp,
                UtcTimeStamp = utcTimeStamp,
                activityType = (ActivityType)activityTypeValue,
                poSARecordType = (PoSARecordType)typeValue,
                Sequence = sequence
            };
        }

        /// <summary>
        /// A day earlier than the start day means the month rolled over, so the end time's year and
        /// month are used; for example, start Jan 30, end Feb 2, day 1 gives Feb 1.
        /// </summary>
        internal static DateTime GetPosaTimeStamp(DateTime startTime, DateTime endTime, int dayInMonth, int hours, int minutes, int seconds)
        {
            var posaTimeStamp = (dayInMonth < startTime.Day) ? new DateTime(endTime.Year, endTime.Month, dayInMonth, hours, minutes, seconds) : new DateTime(startTime.Year, startTime.Month, dayInMonth, hours, minutes, seconds);

            return posaTimeStamp;
        }
    }
}
