using System.Collections.Generic;

namespace WeR.Infrastructure.Interfaces.Panel
{
    /// <summary>
    /// The batches a search found.
    /// </summary>
    public interface IBasePanelBatchSearchResult
    {
        List<IBasePanelBatchFileData> Batches { get; set; }

        int ResultCount { get; set; }
    }
}
