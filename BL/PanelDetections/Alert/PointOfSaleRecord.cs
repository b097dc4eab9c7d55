/*
 * Holds one point-of-sale record as a day, the parts of a time of day, a sensor id, activity and
 * record types, a sequence number and two timestamps, all as internal fields.
 */
using System;
using System.ComponentModel.DataAnnotations;
using WeR.Infrastructure.Enums;
using WeR.Infrastructure.Utilities;

namespace BL.PanelDetections.Alert
{
    public class PointOfSaleRecord
    {
        /// <summary>
        /// These Range bounds only declare the allowed values, and nothing in this class checks a
        /// value when it is assigned.
        /// </summary>
        [Range(1, 31)]
        internal ushort DayOfMonth;
        
        [Range(0, 23)]
        internal ushort Hours;
        
        [Range(0, 59)]
        internal ushort Minutes;
        
        [Range(0, 59)]
        internal ushort Seconds;
        
        [Range(0, 99)]
        internal ushort ActivitySensorId;
        
        internal ActivityType activityType;
        
        internal PoSARecordType poSARecordType;

        [Range(0, 99)]
        internal int Sequence;

        internal DateTime TimeStamp;

        internal DateTime UtcTimeStamp;

        [LogExecutionPerformance]
        internal PoSAStatusType poSAStatusType
        {
            // Returns None whatever the other fields hold.
            get
            {
                return PoSAStatusType.None;
            }

        }
    }
}
