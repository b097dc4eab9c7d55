/*
 * Holds one device's status as read from a fixed-position text message. The string constructor
 * first applies the parameterless defaults, then lets FromMessage overwrite them by slicing
 * characters at fixed offsets, with the two level fields passed to PanelEventHexParserHelper.
 */
using System;
using WeR.Infrastructure.Enums;
using WeR.Infrastructure.Enums.AdlEventModel;
using WeR.Infrastructure.Interfaces.AdlEventModel;

namespace BL.PanelDetections.Alert
{
    [Serializable]
    public class DeviceStatusLog : IDeviceStatusLog
    {
        public int DeviceId { get; set; }
        public DeviceFamily Family { get; set; }
        public bool IsTampered { get; set; }
        public BatteryStatus IsBatteryLow { get; set; }
        public ExternalPowerStatusTypes ExternalPowerStatus { get; set; }
        public int? RFLevel { get; set; }
        public int? BatteryLevel { get; set; }

        /// <summary>
        /// These defaults stay in place when no message, or a null or empty one, is given.
        /// </summary>
        public DeviceStatusLog()
        {
            this.Family = DeviceFamily.Any;
            this.DeviceId = 0;
            this.IsTampered = false;
            this.IsBatteryLow = BatteryStatus.Normal;
            this.ExternalPowerStatus = ExternalPowerStatusTypes.Connected;
            this.RFLevel = null;
            this.BatteryLevel = null;
        }
        public DeviceStatusLog(string fromMsg) : this()
        {
            FromMessage(fromMsg);
        }
        public void FromMessage(string msg)
        {
            // A non-empty message needs at least nine characters, or Substring throws partway
            // through and leaves earlier fields already overwritten.
            if (!String.IsNullOrEmpty(msg))
            {
                Family = (DeviceFamily)int.Parse(msg.Substring(0, 1));
                DeviceId = int.Parse(msg.Substring(1, 2));
                IsTampered = msg.Substring(3, 1) == "1";
                // One digit packs both power states: remainder by 4 gives battery, quotient gives
                // external power, so 5 yields 1 and 1.
                var powerStatus = int.Parse(msg.Substring(4, 1));
                IsBatteryLow = (BatteryStatus)(powerStatus % 4);
                ExternalPowerStatus = (ExternalPowerStatusTypes)(powerStatus / 4);
                RFLevel = PanelEventHexParserHelper.ParseHexLevel(msg.Substring(5, 2));
                BatteryLevel = PanelEventHexParserHelper.ParseHexLevel(msg.Substring(7, 2));
            }
        }
    }
}
