using WeR.Infrastructure.JsonEntities;

namespace WeR.Infrastructure.Interfaces.Api
{
    /// <summary>
    /// The command service that sends commands to panels.
    /// </summary>
    public interface IFacadeCommandsExecutor
    {
        /// <summary> Tells the panel which FTP server to fetch its files from. </summary>
        Result PanelFtpConfigure(int account, string ftpAddress, int ftpPort, string ftpUserName, string ftpPassword);

        /// <summary> Tells the panel to fetch a file of the download type from the FTP server. </summary>
        Result PanelFtpDownload(int account, string downloadType, string filePathOnFtp, int batchIdentifier);
    }
}
