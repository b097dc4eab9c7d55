using WeR.Infrastructure.Enums;

namespace WeR.Infrastructure.Interfaces.Panel
{
    /// <summary>
    /// A batch whose file (a remote software update) its panels download from the FTP server.
    /// </summary>
    public interface IPanelBatchFileDataRsu : IPanelBatchFileDataWithFile
    {
        BatchFileContentStatus BatchFileContentStatus { get; set; }

        string BatchFileContent { get; set; }

        RsuFileTypesEnum FileType { get; set; }
    }
}
