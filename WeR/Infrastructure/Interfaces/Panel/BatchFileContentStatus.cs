namespace WeR.Infrastructure.Interfaces.Panel
{
    /// <summary>
    /// Where a batch's file is: filled in, on its way to the FTP server, on it, or to be deleted.
    /// </summary>
    public enum BatchFileContentStatus
    {
        PendingFileUpload,
        PendingSendFileToServer,
        SavedToServer,
        PendingDeleteFromServer,
        PromotionDataFilled,
        ConfigurationFormMinimized
    }
}
