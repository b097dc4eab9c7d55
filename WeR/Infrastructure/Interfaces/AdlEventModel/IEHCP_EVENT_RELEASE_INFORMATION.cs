/*
 * The major, minor and micro versions and the build and sub-build numbers are plain ints and
 * always hold a value. SubVersion and StructureOfVoiceFile through Recording are nullable, so they
 * may be absent. A batch identifier and attributes come in through the two extra interfaces.
 */
using WeR.Infrastructure.Enums.AdlEventModel;

namespace WeR.Infrastructure.Interfaces.AdlEventModel
{
    /// <summary>
    /// The EHCP_EVENT_RELEASE_INFORMATION panel event.
    /// </summary>
    public interface IEHCP_EVENT_RELEASE_INFORMATION : IEHCP_EVENT_MESSAGE, IEHCP_Event_BatchIdentifier, IEHCP_Event_AttributeKeeper
    {
        DEVICE_TYPE deviceType { get; set; }
        int majorSoftwareVersion { get; set; }
        int minorSoftwareVersion { get; set; }
        int microSoftwareVersion { get; set; }
        int BuildVersion { get; set; }
        int SubBuildVersion { get; set; }
        int? SubVersion { get; set; }
        int? StructureOfVoiceFile { get; set; }
        int? PhraseVersion { get; set; }
        int? LanguageCode { get; set; }
        int? Recording { get; set; }
        /// <summary>
        /// AttributeType is a PanelInformationRecordAttributeTypeEnum value.
        /// </summary>
        PanelInformationRecordAttributeTypeEnum AttributeType { get; set; }
    }
}
