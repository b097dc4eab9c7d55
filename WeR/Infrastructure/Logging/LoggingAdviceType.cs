namespace WeR.Infrastructure.Logging
{
    /// <summary>
    /// What a LoggingAdvice logs of a call.
    /// </summary>
    public enum LoggingAdviceType
    {
        LogWithCallerAndTimeMeasurement
    }
}
