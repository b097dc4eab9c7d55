namespace WeR.Infrastructure.Enums.AdlEventModel
{
    /// <summary>
    /// The kind of a file downloaded to a panel or device.
    /// </summary>
    public enum FileDownloadTypes
    {
        CONFIGURATION_FILE,
        CP,
        EP,
        EPA,
        EPPLUS,
        GSMModule,
        IPD,
        InitFile,
        MAIN_SK2,
        MAIN_VPD,
        MGLS,
        NewCPGSM,
        RFDHost,
        RFDRadarSoftware,
        SK2,
        SPB,
        VSD_VPD,
        VoiceFile,
        FILE_TYPE_CONFIGURATION = CONFIGURATION_FILE,
        ConfigurationsFile = CONFIGURATION_FILE
    }
}
