/*
 * Outcome codes for file downloads and configuration pushes. The numbering starts at 1 and skips
 * 7.
 */
namespace LORRITOR.EventUploader.Formatters.Common.Model.Enums
{
    public enum FileDownloadResults
    {
        FailedToOpenFtpSession = 1,
        FileDownloadFailed = 2,
        FileTypeMismatch = 3,
        CrcFailed = 4,
        FileDownloadedSuccessfully = 5,
        RemoteSoftwareUpgradeFailed = 6,
        ConfigurationFailed = 8,
        ConfigurationSucceeded = 9
    }
}
