/*
 * Talks to the FTP server through FluentFTP, using settings that Init reads once from the
 * configuration loader. Each operation opens its own client through Connect, makes one call and
 * disposes the client, so no connection lasts between calls. Until Init has run, _configuration is
 * null and Connect fails.
 */
using FluentFTP;

namespace WeR.Infrastructure.Utilities.Ftp
{
    /// <summary>
    /// The FTP server through FluentFTP, one connection per call.
    /// </summary>
    public class ConfigFileFtpUtility : IConfigFileFtpUtility
    {
        private readonly IFtpUtilityConfigurationLoader _configurationLoader;
        private FtpUtilityConfigurationDto _configuration;

        public ConfigFileFtpUtility(IFtpUtilityConfigurationLoader configurationLoader)
        {
            _configurationLoader = configurationLoader;
        }

        public void Init()
        {
            _configuration = _configurationLoader.GetConfiguration();
        }

        public bool Upload(string remoteFilePath, string localFilePath, bool overwrite)
        {
            using var client = Connect();
            // Only FtpStatus.Success counts as true. With overwrite false, an existing file is
            // skipped and the result is false.
            return client.UploadFile(localFilePath, remoteFilePath, overwrite ? FtpRemoteExists.Overwrite : FtpRemoteExists.Skip) == FtpStatus.Success;
        }

        public bool IsFileExist(string remoteFilePath)
        {
            using var client = Connect();
            return client.FileExists(remoteFilePath);
        }

        public bool Delete(string remoteFilePath)
        {
            using var client = Connect();
            client.DeleteFile(remoteFilePath);
            // Checking again after the delete makes the result say whether the file is actually
            // gone.
            return !client.FileExists(remoteFilePath);
        }

        private FtpClient Connect()
        {
            var client = new FtpClient(_configuration.Address, _configuration.UserName, _configuration.Password, _configuration.Port);
            client.Connect();
            return client;
        }
    }
}
