namespace WeR.Infrastructure.Interfaces.Panel
{
    /// <summary>
    /// Where one panel of a batch is. RunResume, Error and NextStatus run again (a new panel of a
    /// batch is RunResume); the others are finished (BatchFileEnumsExtensions).
    /// </summary>
    public enum BatchPanelStatus
    {
        RunResume,
        Error,
        NextStatus,
        Completed,
        Failed,
        WaitingForNextProcess,
        PendingToStatus
    }
}
