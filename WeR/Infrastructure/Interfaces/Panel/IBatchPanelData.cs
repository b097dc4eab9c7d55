using System;

namespace WeR.Infrastructure.Interfaces.Panel
{
    /// <summary>
    /// One panel of a batch: its account and vendor, its status in the batch and its retries.
    /// </summary>
    public interface IBatchPanelData
    {
        string AccountNumber { get; set; }

        DateTime UpdatedDate { get; set; }

        DateTime CreatedDate { get; set; }

        int VendorId { get; set; }

        string VendorName { get; set; }

        BatchPanelStatus BatchPanelStatus { get; set; }

        int MaxRetryCount { get; set; }

        int RetryCount { get; set; }

        int PanelId { get; set; }

        string Description { get; set; }
    }
}
