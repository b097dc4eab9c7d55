namespace WeR.Infrastructure.Entites.ConfigFileGeneration
{
    /// <summary>
    /// The panel's settings (line "P0:").
    /// </summary>
    public class AdlConfigFilePanelSettings : AdlConfigFileEntityBase
    {
        public AdlConfigFilePanelSettings() : base("P", 0)
        {
        }
    }
}
