namespace WeR.Infrastructure.Entites
{
    /// <summary>
    /// A time zone as panels number it, with its Olson (IANA) name.
    /// </summary>
    public class TimeZoneData
    {
        public int TimeZoneId { get; set; }

        public string OlsonName { get; set; }
    }
}
