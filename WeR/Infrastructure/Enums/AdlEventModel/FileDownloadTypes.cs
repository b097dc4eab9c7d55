using System.ComponentModel;

namespace WeR.Infrastructure.Enums.AdlEventModel
{
    /// <summary>
    /// The kind of a file downloaded to a panel or device. A kind that the panel names by a
    /// two-character code in its download result carries the code as its Description.
    /// </summary>
    public enum FileDownloadTypes
    {
        [Description("CF")]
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
