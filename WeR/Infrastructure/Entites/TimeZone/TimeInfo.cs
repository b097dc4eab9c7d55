using System;

namespace WeR.Infrastructure.Entites.TimeZone
{
    /// <summary>
    /// A moment as the panel and the server see it.
    /// </summary>
    public struct TimeInfo
    {
        public DateTime PanelTime { get; set; }
    }
}
