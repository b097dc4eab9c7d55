using WeR.Infrastructure.Entites;
using WeR.Infrastructure.Enums;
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

        /// <summary> The channel to send the panel commands over, with the account to send them to on it. </summary>
        PanelCommunicationModuleTypes GetPanelPreferedSendingMethod(int account, out string sendingAccount);

        /// <summary> Tells the panel to send its data again. </summary>
        Result DataSynchronisationCommand(string account, string sendingAccount, PanelCommunicationModuleTypes communicationType);

        /// <summary> Sends the panel its time zone, to be applied within the change interval (minutes). </summary>
        Result PanelTimeZoneSet(PanelTimeZoneData timeZone, string account, int changeInterval, string sendingAccount, PanelCommunicationModuleTypes communicationType);

        /// <summary> Resets the panel, for the reason and over the connection type given. </summary>
        StatusResult ResetDevice(string account, string sendingAccount, PanelCommunicationModuleTypes communicationType, int reason, int connectionType);

        /// <summary> Tells the panel to send its events log file. </summary>
        StatusResult SendEventsLogFileCommand(string account, string sendingAccount, PanelCommunicationModuleTypes communicationType);
    }
}
