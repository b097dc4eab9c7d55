using System;

namespace WeR.Infrastructure.Interfaces.Panel
{
    /// <summary>
    /// A batch: what it sends, to which panels, and where it is on its way.
    /// </summary>
    public interface IBasePanelBatchFileData
    {
        int DbId { get; set; }

        Guid BatchId { get; set; }

        string FileName { get; set; }

        string FilePath { get; set; }

        DateTime UpdatedDate { get; set; }

        DateTime CreatedDate { get; set; }

        string ModifiedByUserName { get; set; }

        string Description { get; set; }

        BatchCommandReferencesStatus BatchCommandReferencesStatus { get; set; }

        PanelBatchFileCommandTypeEnum PanelBatchFileCommandType { get; set; }

        IBatchPanelsCollection BatchPanelsCollection { get; set; }

        bool Validate();
    }
}
