// Stand-in for the command service that sends commands to panels (behind IFacadeCommandsExecutor),
// which can't be had here: it logs each command it is asked to send, keeps it in Commands, and
// answers as a panel that took it. It is compiled into Zeus (see Zeus.csproj), beside the
// interface it implements.
using System.Collections.Concurrent;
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

        private Result Send(string command)
        {
            _logger.Info(nameof(Send), command);
            Commands.Enqueue(command);
            return new Result { Response = ResponseCode.Ok };
        }
    }
}
