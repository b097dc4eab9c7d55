namespace WeR.Infrastructure.Entites.ConfigFileGeneration
{
    /// <summary>
    /// How the panel holds a voice call, read by name from an external file.
    /// </summary>
    public enum AdlConfigFilePanelConversationModeEnum
    {
        HalfDuplex = 0,
        FullDuplex = 1
    }
}
