using System;
using WeR.Infrastructure.Enums;
using WeR.Infrastructure.Enums.AdlEventModel;

namespace BL.PanelDetections.ParsingMessageConsumer
{
    /// <summary>
    /// A class that represents a single activity detection record on server data dump.
    /// </summary>
    /// <remarks>
    /// <para>
    /// First Six bytes - Activity Record
    /// <list type="table">
    /// <listheader>Activity Record Fields</listheader>
    /// <item>
    /// <description>Byte 1
    /// <description>R/S: Bit 7 indicates if this is a Record or a Statistic
    /// <description>Activity (0-63) - Value or incremental day number
    /// </item>
    /// <item>
    /// <description>Byte 2
    /// <description>Range 0-23: Hour</description>
    /// </item>
    /// <item>
    /// <description>Byte 3
    /// <description>Range 0-59: Minute</description>
    /// </item>
    /// <item>
    /// <description>Byte 4
    /// <description>Range 0-59: Second</description>
    /// </item>
    /// <item>
    /// <description>Byte 5
    /// <description>Device Number</description>
    /// </item>
    /// <item>
    /// <description>Byte 6
    /// <description>MSB 2 bits: Detection Quality
    /// <description>LSB 6 bits: Activity Level (0-63)</description>
    ///  </item>
    ///  </list>
    ///  </para>
    /// </remarks>
    [Serializable]
    public struct ActivityRecord
    {
        public static int NumberOfBytesInRecord = 6;

        private DateTime _recordTimeStamp;
        public DateTime RecordTimeStamp { get { return _recordTimeStamp; } set { _recordTimeStamp = value; } }
        
        private DateTime _recordTimeStampUtc;
        public DateTime RecordTimeStampUtc { get { return _recordTimeStampUtc; } set { _recordTimeStampUtc = value; } }

        private int _deviceId;
        public int DeviceId { get { return _deviceId; } set { _deviceId = value; } }

        private ActivityType _activity;
        public ActivityType Activity { get { return _activity; } set { _activity = value; } }

        private DetectionType _detection;
        public DetectionType Detection { get { return _detection; } set { _detection = value; } }

        private bool _isSupervisory;
        public bool IsSupervisory { get { return _isSupervisory; } set { _isSupervisory = value; } }

        public static ActivityRecord Parse(byte[] activityRecordBytes, DateTime firstRecordTime, int timeZoneOffset, int? timeZoneId)
        {
            // Any length other than six throws before any byte is read.
            if (activityRecordBytes.Length != NumberOfBytesInRecord)
            {
                throw new ArgumentException(String.Format("Unexpected number of bytes. Expected: {0}, received: {1}", NumberOfBytesInRecord, activityRecordBytes.Length));
            }
            // The low seven bits hold the day of month, the high bit is the supervisory flag, e.g.
            // 0x85 gives day 5, supervisory.
            int dayInMonth = activityRecordBytes[0] % (0x80);
            bool isSupervisory = (activityRecordBytes[0] >> 7) == 0x01;

            int hours = activityRecordBytes[1];
            int minutes = activityRecordBytes[2];
            int seconds = activityRecordBytes[3];

            //If the device time zone is known return a local time to the device, and a UTC time 
            //separately. If not, return UTC that could be converted to local time using the time zone
            //offset
            DateTime timestamp;
            DateTime timestampUtc;

            // With a known time zone id the device time is read as UTC and local time is UTC plus
            // the offset in minutes; otherwise it is read as local time and UTC is local minus the
            // offset, e.g. 14:00 with offset 120 gives 12:00 UTC.
            if(timeZoneId != null){
                timestampUtc = GetActivityTimeStamp(firstRecordTime, dayInMonth, hours, minutes, seconds);
                timestamp = timestampUtc.AddMinutes(timeZoneOffset);
            }
            else{
                timestamp = GetActivityTimeStamp(firstRecordTime, dayInMonth, hours, minutes, seconds);
                timestampUtc = timestamp.AddMinutes(0-timeZoneOffset);
            }

            // The top two bits of byte six give the detection quality and the low six bits the
            // activity, e.g. 0xC5 gives quality 3, activity 5.
            DetectionType detection = (DetectionType)(byte)(activityRecordBytes[5] >> 6);
            // A zero quality is reported as Nominal.
            if (detection == DetectionType.None)
            {
                detection = DetectionType.Nominal;
            }
        
            return new ActivityRecord()
            {
                RecordTimeStamp = timestamp,
                DeviceId = activityRecordBytes[4],
                Activity = (ActivityType)(activityRecordBytes[5] % 0x40),
                Detection = detection,
                RecordTimeStampUtc = timestampUtc,
                IsSupervisory = isSupervisory
            };
        }

        /// <summary>
        /// The day, hour, minute and second must form a valid date in the first record's month, or
        /// the DateTime constructor throws.
        /// </summary>
        internal static DateTime GetActivityTimeStamp(DateTime firstRecordTime, int dayInMonth, int hours, int minutes, int seconds)
        {
            DateTime timestamp = new DateTime(firstRecordTime.Year, firstRecordTime.Month, dayInMonth, hours, minutes, seconds);
            // A day number below the first record's day means the dump crossed into the next
            // month, e.g. first record on the 30th and day 2 gives the 2nd of the following month.
            // Built in the first record's month before moving, so a day like 31 in a 30-day month
            // throws here.
            if (dayInMonth < firstRecordTime.Day)
            {
                timestamp = timestamp.AddMonths(1);
            }
            return timestamp;
        }

        public override string ToString()
        {
            return $"Activity Sensor {DeviceId} of {Activity} type made a {Detection} detection on {RecordTimeStamp}";
        }
    }
}
