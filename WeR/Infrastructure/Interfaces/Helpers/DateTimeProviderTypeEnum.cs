namespace WeR.Infrastructure.Interfaces.Helpers
{
    /// <summary>
    /// Which clock a time is read from: this machine's, local or UTC, or the database's.
    /// </summary>
    public enum DateTimeProviderTypeEnum
    {
        Local,
        UTC,
        DatabaseTime,
        DatabaseUtcTime,
        Current = Local,
        UtcNow = UTC
    }
}
