namespace WeR.Infrastructure.TimeZone
{
    /// <summary>
    /// A time zone, by its id in the settings' time zones.
    /// </summary>
    public class TimeZoneDto
    {
        public int TimeZoneId { get; set; }
    }
}
