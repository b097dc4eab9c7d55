// Stand-in for the command service that sends commands to panels (behind IFacadeCommandsExecutor),
// which can't be had here: it logs each command it is asked to send, keeps it in Commands, and
// answers as a panel that took it. It is compiled into Zeus (see Zeus.csproj), beside the
// interface it implements.
using System.Collections.Concurrent;
using WeR.Infrastructure.Entites;
using WeR.Infrastructure.Enums;
using WeR.Infrastructure.Interfaces.Api;
using WeR.Infrastructure.JsonEntities;
using WeR.Infrastructure.Logging;
using WeR.Infrastructure.Logging.Entites;

namespace Stubs.CommandService
{
    public class FacadeCommandsExecutor : IFacadeCommandsExecutor
    {
        private readonly Logger _logger = new Logger(typeof(FacadeCommandsExecutor), WeRLogicalUnit.PanelCommandManager);

        /// <summary> The commands asked for, oldest first, e.g. "PanelFtpDownload 1234 InitFile 1234.lorritor 0". </summary>
        public ConcurrentQueue<string> Commands { get; } = new ConcurrentQueue<string>();

        public Result PanelFtpConfigure(int account, string ftpAddress, int ftpPort, string ftpUserName, string ftpPassword)
        {
            return Send($"{nameof(PanelFtpConfigure)} {account} {ftpAddress} {ftpPort} {ftpUserName}");
        }

        public Result PanelFtpDownload(int account, string downloadType, string filePathOnFtp, int batchIdentifier)
        {
            return Send($"{nameof(PanelFtpDownload)} {account} {downloadType} {filePathOnFtp} {batchIdentifier}");
        }

        /// <summary> Every panel takes commands over TCP/IP at its own account. </summary>
        public PanelCommunicationModuleTypes GetPanelPreferedSendingMethod(int account, out string sendingAccount)
        {
            sendingAccount = account.ToString("D8");
            return PanelCommunicationModuleTypes.TCPIP;
        }

        public Result DataSynchronisationCommand(string account, string sendingAccount, PanelCommunicationModuleTypes communicationType)
        {
            return Send($"{nameof(DataSynchronisationCommand)} {account} {sendingAccount} {communicationType}");
        }

        public Result PanelTimeZoneSet(PanelTimeZoneData timeZone, string account, int changeInterval, string sendingAccount, PanelCommunicationModuleTypes communicationType)
        {
            return Send($"{nameof(PanelTimeZoneSet)} {account} {timeZone.Id} {timeZone.TimeZoneOffSet} {changeInterval} {communicationType}");
        }

        public StatusResult ResetDevice(string account, string sendingAccount, PanelCommunicationModuleTypes communicationType, int reason, int connectionType)
        {
            return Send<StatusResult>($"{nameof(ResetDevice)} {account} {reason} {connectionType} {communicationType}");
        }

        public StatusResult SendEventsLogFileCommand(string account, string sendingAccount, PanelCommunicationModuleTypes communicationType)
        {
            return Send<StatusResult>($"{nameof(SendEventsLogFileCommand)} {account} {communicationType}");
        }

        private Result Send(string command)
        {
            return Send<Result>(command);
        }

        private T Send<T>(string command) where T : Result, new()
        {
            _logger.Info(nameof(Send), command);
            Commands.Enqueue(command);
            return new T { Response = ResponseCode.Ok };
        }
    }
}
