namespace WeR.Infrastructure.Enums
{
    /// <summary>
    /// The kind of a file that a remote software update (RSU) batch sends to panels.
    /// </summary>
    public enum RsuFileTypesEnum
    {
        ControlPanelSoftware,
        GsmModuleSoftware,
        VoiceFile,
        ConfigurationFile
    }
}
