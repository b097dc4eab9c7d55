namespace BL.Settings.CustomLogLevel
{
    /// <summary>
    /// The level a log aspect logs at.
    /// </summary>
    public enum LogLevel
    {
        Debug
    }
}
