using System;
using WeR.Infrastructure.Entites;
using WeR.Infrastructure.Entites.TimeZone;

namespace WeR.Infrastructure.Interfaces.TimeZone
{
    /// <summary>
    /// Works out event times in a panel's time zone.
    /// </summary>
    public interface ITimeZoneEventHandler
    {
        /// <summary> The current time on the panel's clock and the server's. </summary>
        TimeInfo HandleEventTimeZone(int panelId);

        /// <summary> A panel's time stamp: UTC when the panel gives its offset from UTC, else local. </summary>
        TimeInfo HandleEventTimeZone(int? offsetFromUtc, DateTime time);

        /// <returns>the offset from UTC in minutes of the panel's hex field, or null when it gives none</returns>
        int? GetDateTimeOffset(string hexVal);

        /// <returns>null when the panel has no time zone</returns>
        PanelTimeZoneData GetPanelTimeZoneService(int panelId);
    }
}
