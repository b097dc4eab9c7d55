namespace WeR.Infrastructure.Utilities.Ftp
{
    /// <summary>
    /// Reads where the FTP server is and how to sign in to it.
    /// </summary>
    public interface IFtpUtilityConfigurationLoader
    {
        FtpUtilityConfigurationDto GetConfiguration();
    }
}
