namespace WeR.Infrastructure.Interfaces.Panel
{
    /// <summary>
    /// Where a batch is on its way: its file goes up, its panels take it, then the file goes.
    /// </summary>
    public enum BatchCommandReferencesStatus
    {
        PendingFileUpload,
        PendingPanelInsertion,
        BatchSavedAtPanel,
        PendingDelete
    }
}
