namespace WeR.Infrastructure.Enums.Adl
{
    /// <summary>
    /// The location services status a mobile application reports.
    /// </summary>
    public enum LocationStatusTypes
    {
        ON
    }
}
