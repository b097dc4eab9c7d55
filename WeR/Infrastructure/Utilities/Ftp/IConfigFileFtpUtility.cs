namespace WeR.Infrastructure.Utilities.Ftp
{
    /// <summary>
    /// The FTP server that panels fetch their files from. Init must run before any other call.
    /// </summary>
    public interface IConfigFileFtpUtility
    {
        void Init();

        /// <returns>whether the file is on the server now</returns>
        bool Upload(string remoteFilePath, string localFilePath, bool overwrite);

        bool IsFileExist(string remoteFilePath);

        /// <returns>whether the file is off the server now</returns>
        bool Delete(string remoteFilePath);
    }
}
