using System;
using System.Text;
using WeR.Infrastructure.Enums.AdlEventModel;

namespace WeR.Infrastructure.Interfaces.Notification
{
    /// <summary>
    /// What was last notified of a panel's device (the event, its sequence, the panel's message and when),
    /// and which of its events was last sent as an alert.
    /// </summary>
    public class DeviceNotifiedState
    {
        public int PanelId { get; set; }

        public int DeviceId { get; set; }

        public EHCP_EVENT EventType { get; set; }

        public long Sequence { get; set; }

        public string OriginalMessage { get; set; }

        public DateTime NotifiedUtc { get; set; }

        public EHCP_EVENT? AlertEventType { get; set; }

        public long? AlertSequence { get; set; }

        /// <summary> Whether the last notified event itself was sent as an alert. </summary>
        public bool IsAlertSent => AlertEventType == EventType && AlertSequence == Sequence;

        /// <summary> The message as the panel sent it, for the parser to read again. </summary>
        public byte[] OriginalMessageToBytes()
        {
            return Encoding.ASCII.GetBytes(OriginalMessage);
        }
    }
}
