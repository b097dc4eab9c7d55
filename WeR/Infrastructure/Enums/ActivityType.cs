namespace WeR.Infrastructure.Enums
{
    /// <summary>
    /// The activity a device reports, as the panel sends it in two decimal digits.
    /// </summary>
    public enum ActivityType
    {
    }
}
