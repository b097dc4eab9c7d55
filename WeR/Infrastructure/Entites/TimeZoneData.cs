namespace WeR.Infrastructure.Entites
{
    /// <summary>
    /// A time zone offered in the settings, with its Olson (tz database) name.
    /// </summary>
    public class TimeZoneData
    {
        public int TimeZoneId { get; set; }

        public string OlsonName { get; set; }

        public string Name { get; set; }
    }
}
