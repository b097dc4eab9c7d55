namespace WeR.Infrastructure.Interfaces.Helpers
{
    /// <summary>
    /// Which clock a date-time provider reads.
    /// </summary>
    public enum DateTimeProviderTypeEnum
    {
        UTC,
        Local,
        Current,
        DatabaseTime,
        DatabaseUtcTime,
        UtcNow = UTC
    }
}
