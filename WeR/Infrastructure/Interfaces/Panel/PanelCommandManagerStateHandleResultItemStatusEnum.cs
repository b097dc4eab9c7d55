namespace WeR.Infrastructure.Interfaces.Panel
{
    /// <summary>
    /// The outcome for one panel of a panel command manager job.
    /// </summary>
    public enum PanelCommandManagerStateHandleResultItemStatusEnum
    {
        Success,
        TryAgain,
        Failed,
        Done,
        Error,
        NextStatus,
        Timeout,
        Offline,
        Exception
    }
}
