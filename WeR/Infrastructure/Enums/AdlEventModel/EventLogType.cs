namespace WeR.Infrastructure.Enums.AdlEventModel
{
    /// <summary>
    /// The kind of a status report, as the panel sends it in one hex digit.
    /// </summary>
    public enum EventLogType
    {
        Reset,
        LogNotValid,
        TEST
    }
}
