namespace WeR.Infrastructure.Interfaces.Panel
{
    /// <summary>
    /// The outcome of a panel command manager job for one panel, and the panel's next status.
    /// </summary>
    public interface IPanelCommandManagerStateHandleResultItem
    {
        int PanelId { get; set; }

        string AccountNumber { get; set; }

        string ResultDescription { get; }

        PanelCommandManagerStateHandleResultItemStatusEnum ResultItemStatus { get; set; }

        bool IsSuccessResult();

        BatchPanelStatus GetNewStatus(BatchPanelStatus currentStatus);

        /// <returns>whether the outcome counts as one more try of the panel</returns>
        bool ShouldUpdateRetry();
    }
}
