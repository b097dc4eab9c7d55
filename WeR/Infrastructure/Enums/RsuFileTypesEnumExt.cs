/*
 * Maps each of the four RSU file kinds to one FileDownloadTypes member.
 */
using System;
using WeR.Infrastructure.Enums.AdlEventModel;

namespace WeR.Infrastructure.Enums
{
    public static class RsuFileTypesEnumExt
    {
        /// <returns>the download type a panel is told for an RSU file of this kind</returns>
        public static FileDownloadTypes GetExpectedFtpDownloadTypeByRsuFileType(this RsuFileTypesEnum fileType)
        {
            switch (fileType)
            {
                case RsuFileTypesEnum.ControlPanelSoftware:
                    return FileDownloadTypes.CP;
                case RsuFileTypesEnum.GsmModuleSoftware:
                    return FileDownloadTypes.GSMModule;
                case RsuFileTypesEnum.VoiceFile:
                    return FileDownloadTypes.VoiceFile;
                case RsuFileTypesEnum.ConfigurationFile:
                    // CONFIGURATION_FILE shares its value with FILE_TYPE_CONFIGURATION and
                    // ConfigurationsFile, and carries the code CF as its Description.
                    return FileDownloadTypes.CONFIGURATION_FILE;
                default:
                    // Any other value, such as (RsuFileTypesEnum)4, throws instead of mapping to a
                    // default type.
                    throw new ArgumentOutOfRangeException(nameof(fileType), fileType, null);
            }
        }
    }
}
