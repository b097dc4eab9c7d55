using System;
using WeR.Infrastructure.Enums;
using WeR.Infrastructure.Interfaces.AdlEventModel;


namespace BL.PanelDetections.Alert
{
    /// <summary>
    /// Device Test Status
    /// </summary>
    [Serializable]
    public class DeviceTestStatusLog : IDeviceTestStatusLog
    {
        private int deviceId;
        private ActivityType activityType;
        private bool isTampered;
        private BatteryStatus isBatteryLow;
        private int rfLevel;
        private uint testId;

        /// <summary>
        /// Gets or sets the device id.
        /// </summary>
        /// <value>The device id.</value>
        public int DeviceId
        {
            get => deviceId;
            set => deviceId = value;
        }

        /// <summary>
        /// Gets or sets the type of the activity.
        /// </summary>
        /// <value>The type of the activity.</value>
        public ActivityType ActivityType
        {
            get => activityType;
            set => activityType = value;
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is tampered.
        /// </summary>
        /// <value><c>true</c> if this instance is tampered; otherwise, <c>false</c>.</value>
        public bool IsTampered
        {
            get => isTampered;
            set => isTampered = value;
        }

        /// <summary>
        /// Gets or sets the device battery status.
        /// </summary>
        /// <value>The battery status.</value>
        public BatteryStatus IsBatteryLow
        {
            get => isBatteryLow;
            set => isBatteryLow = value;
        }

        /// <summary>
        /// Gets or sets the rf level.
        /// </summary>
        /// <value>The rf level.</value>
        public int RfLevel
        {
            get => rfLevel;
            set => rfLevel = value;
        }

        /// <summary>
        /// Gets or sets the test id.
        /// </summary>
        /// <value>The test id.</value>
        public uint TestId
        {
            get => testId;
            set => testId = value;
        }

        public DeviceTestStatusLog()
        {
        }

        /// <summary>
        /// Fills the fields by parsing the fixed-width panel message.
        /// </summary>
        public DeviceTestStatusLog(string message) : this()
        {
            FromMessage(message);
        }

        /// <summary>
        /// Froms the message.
        /// </summary>
        /// <param name="message">The message.</param>
        public void FromMessage(string message)
        {
            // A null or empty message leaves every field at its prior value; a non-empty message
            // shorter than 21 characters throws ArgumentOutOfRangeException part way, leaving
            // earlier fields already set.
            if (!string.IsNullOrEmpty(message))
            {
                // Characters 0 to 3 are not read; activity type is decimal, and its parsed number
                // is cast to the enum even when no member has that value.
                ActivityType = (ActivityType)int.Parse(message.Substring(4, 2));
                DeviceId = int.Parse(message.Substring(6, 3));
                // The RF level is two hex digits, so it ranges 0 to 255, for example "1F" gives
                // 31.
                RfLevel = int.Parse(message.Substring(9, 2),System.Globalization.NumberStyles.HexNumber);
                // Any character other than "1" counts as not tampered.
                IsTampered = message.Substring(11, 1) == "1";
                IsBatteryLow =  (BatteryStatus)int.Parse(message.Substring(12, 1));
                // The 8 hex digits are parsed as int then cast, so values from 80000000 to
                // FFFFFFFF arrive as negative ints and wrap to the matching uint; the bit pattern
                // is kept.
                TestId =(uint) int.Parse(message.Substring(13, 8), System.Globalization.NumberStyles.HexNumber);
            }
        }
    }
}
