using WeR.Infrastructure.Configuration;
using WeR.Infrastructure.EnvironmentVariables;

namespace WeR.Infrastructure.Utilities.Ftp
{
    /// <summary>
    /// Reads the FTP server's settings from the environment (FtpServerAddress, FtpServerPort,
    /// FtpServerUserName, FtpServerPassword); unset ones default to an anonymous sign-in at
    /// localhost:2121.
    /// </summary>
    public class FtpUtilityConfigurationLoader : IFtpUtilityConfigurationLoader
    {
        public FtpUtilityConfigurationDto GetConfiguration()
        {
            var settings = ConfigurationReaderHandler.Instance;
            return new FtpUtilityConfigurationDto
            {
                Address = settings.GetValue(EnvironmentVariableTypesEnum.FtpServerAddress, "localhost"),
                Port = settings.GetValue(EnvironmentVariableTypesEnum.FtpServerPort, 2121),
                UserName = settings.GetValue(EnvironmentVariableTypesEnum.FtpServerUserName, "anonymous"),
                Password = settings.GetValue(EnvironmentVariableTypesEnum.FtpServerPassword, "anonymous")
            };
        }
    }
}
