using System;

namespace WeR.Infrastructure.Interfaces.Panel
{
    /// <summary>
    /// The time of a panel's latest stored detection, local and UTC; null when it has none.
    /// </summary>
    public class PanelLatestDetection
    {
        public DateTime? maxLocalTime { get; set; }

        public DateTime? maxUtcTime { get; set; }
    }
}
