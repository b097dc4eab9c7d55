using System;

namespace WeR.Infrastructure.Entites.TimeZone
{
    /// <summary>
    /// The time of an event on the panel's clock and on the server's, each local and UTC.
    /// </summary>
    public struct TimeInfo
    {
        public DateTime PanelTime { get; set; }
        public DateTime PanelUtcTime { get; set; }
        public DateTime ServerTime { get; set; }
        public DateTime ServerUtcTime { get; set; }
        public int OffsetFromUtc { get; set; }
    }
}
