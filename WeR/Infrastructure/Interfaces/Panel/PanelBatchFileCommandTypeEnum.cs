namespace WeR.Infrastructure.Interfaces.Panel
{
    /// <summary>
    /// What a batch sends its panels: a command, a file they download (RSU), or a configuration
    /// file built for each. The names the code uses for one type share its value.
    /// </summary>
    public enum PanelBatchFileCommandTypeEnum
    {
        Command,
        Rsu,
        ConfigurationFile,
        Configuration = ConfigurationFile,
        RequestFileDownload = Rsu,
        RsuFtpConfigFile = Rsu
    }
}
