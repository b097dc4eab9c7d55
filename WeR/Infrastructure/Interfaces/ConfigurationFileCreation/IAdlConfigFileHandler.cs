using WeR.Infrastructure.Enums;
using WeR.Infrastructure.Enums.AdlEventModel;
using WeR.Infrastructure.Interfaces.Policies.Adl.Rules;

namespace WeR.Infrastructure.Interfaces.ConfigurationFileCreation
{
    /// <summary>
    /// Builds panels' configuration files, puts them on the FTP server and tells the panels to
    /// fetch them.
    /// </summary>
    public interface IAdlConfigFileHandler
    {
        bool InitConfigFileForBatch(IAdlConfigFileBuilderDataProviderInitDataBatch initDataBatch, IAdlAccountRules rules);

        bool SendFtpCommandsForRsu(string account, string filePathFullOnFtp, int batchIdentifier, RsuFileTypesEnum fileType);

        bool SendFtpCommands(string account, string filePathFullOnFtp, int batchIdentifier, FileDownloadTypes deviceType);

        /// <returns>the name of the file on the FTP server</returns>
        string InitConfigFile(string accountIdentifier);
    }
}
