namespace WeR.Infrastructure.Entites.ConfigFileGeneration
{
    /// <summary>
    /// Whether the panel sends its logs to the FTP server by itself, read by name from an external
    /// file.
    /// </summary>
    public enum PanelFtpLogShipmentEnum
    {
        Disabled = 0,
        Enabled = 1
    }
}
