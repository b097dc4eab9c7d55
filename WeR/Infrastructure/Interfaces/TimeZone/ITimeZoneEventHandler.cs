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
    }
}
