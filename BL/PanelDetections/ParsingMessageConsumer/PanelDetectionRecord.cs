/*
 * Holds one record's values as plain state. Each public property reads or writes its own private
 * field with no checks, conversions or side effects. No property depends on another, so values can
 * be set in any order and are read back unchanged.
 */
using WeR.DataAccess;
using System;


namespace BL.PanelDetections.ParsingMessageConsumer
{
    using PostSharp.Aspects;
    using System;

    /// <summary>
    /// Adds no behaviour beyond DataHdlr; nothing in this class reads or writes storage itself.
    /// </summary>
    public class PanelDetectionRecord : DataHdlr
    {
        private int id;
        /// <summary>
        /// Nullable, so a missing start or end time stays null instead of becoming
        /// DateTime.MinValue.
        /// </summary>
        private DateTime? startedDt;
        private DateTime? endedDt;
        /// <summary>
        /// These ushort fields only hold 0 to 65535, so a caller with an int must cast. An
        /// unchecked cast wraps, so 65536 would arrive as 0.
        /// </summary>
        private ushort deviceId;
        private ushort duration;
        private ushort activityTypeId;
        private ushort statusId;
        private ushort recordType;
        private int sequence;
        /// <summary>
        /// Kept apart from startedDt and endedDt; setting one pair never updates the other.
        /// </summary>
        private DateTime? startedUtcDate;
        private DateTime? endedUtcDate;

        public int Id
        {
            get
            {
                return this.id;
            }
            set
            {
                this.id = value;
            }
        }

        public DateTime? StartedDt
        {
            get
            {
                return this.startedDt;
            }
            set
            {
                this.startedDt = value;
            }
        }

        public DateTime? EndedDt
        {
            get
            {
                return this.endedDt;
            }
            set
            {
                // There is no check that the end follows the start, so an EndedDt earlier than
                // StartedDt is kept as given.
                this.endedDt = value;
            }
        }

        public ushort DeviceId
        {
            get
            {
                return this.deviceId;
            }
            set
            {
                this.deviceId = value;
            }
        }

        public ushort Duration
        {
            get
            {
                return this.duration;
            }
            set
            {
                // Stored as given and never derived from the start and end times, so it can
                // disagree with them.
                this.duration = value;
            }
        }

        public ushort ActivityTypeId
        {
            get
            {
                return this.activityTypeId;
            }
            set
            {
                this.activityTypeId = value;
            }
        }

        public ushort StatusId
        {
            get
            {
                return this.statusId;
            }
            set
            {
                this.statusId = value;
            }
        }

        public ushort RecordType
        {
            get
            {
                return this.recordType;
            }
            set
            {
                this.recordType = value;
            }
        }

        public int Sequence
        {
            get
            {
                return this.sequence;
            }
            set
            {
                this.sequence = value;
            }
        }

        public DateTime? StartedUtcDate
        {
            get
            {
                return this.startedUtcDate;
            }
            set
            {
                this.startedUtcDate = value;
            }
        }

        public DateTime? EndedUtcDate
        {
            get
            {
                return this.endedUtcDate;
            }
            set
            {
                this.endedUtcDate = value;
            }
        }
    }
}
