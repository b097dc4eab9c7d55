namespace WeR.Infrastructure.Utilities.Ftp
{
    /// <summary>
    /// The FTP server's address and sign-in, which panels are also given.
    /// </summary>
    public class FtpUtilityConfigurationDto
    {
        public string Address { get; set; }

        public int Port { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }
    }
}
