using WeR.Infrastructure.Entites.TimeZone;

namespace WeR.Infrastructure.Interfaces.TimeZone
{
    public interface ITimeZoneEventHandler
    {
        /// <summary> The panel's times now, in its time zone and in UTC. </summary>
        TimeInfo HandleEventTimeZone(int panelId);
    }
}
