namespace WeR.Infrastructure.Entites.ADL
{
    /// <summary>
    /// A panel's configuration file as built, ready to be put on the FTP server.
    /// </summary>
    public class AdlConfigFile
    {
        public AdlConfigFile()
        {
            FileData = new AdlConfigFileFileData();
        }

        public string AccountIdentifier { get; set; }

        public int RuleSetId { get; set; }

        public string FileName { get; set; }

        public int BatchIdentifier { get; set; }

        public int PanelId { get; set; }

        public AdlConfigFileFileData FileData { get; }
    }
}
