namespace WeR.Infrastructure.Interfaces.Panel
{
    /// <summary>
    /// A batch that carries a file, kept as text.
    /// </summary>
    public interface IPanelBatchFileDataWithFile : IBasePanelBatchFileData
    {
        bool ValidateFileStatus(BatchFileContentStatus batchFileContentStatus);

        BatchFileContentStatus GetStatus();

        string ContentAsString();

        void LoadFromString(string contentString);
    }
}
