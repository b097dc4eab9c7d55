/*
 * Gives the outcome of one file download: the kind of file, a result code, and the configuration
 * set id and batch identifier.
 */
using WeR.Infrastructure.Enums.AdlEventModel;

namespace WeR.Infrastructure.Interfaces.AdlEventModel
{
    /// <summary>
    /// The EHCP_EVENT_FILE_DOWNLOAD_RESULT panel event.
    /// </summary>
    public interface IEHCP_EVENT_FILE_DOWNLOAD_RESULT : IEHCP_EVENT_MESSAGE
    {
        FileDownloadTypes fileType { get; set; }
        FileDownloadResultCode result { get; set; }
        int configurationSetId { get; set; }
        int BatchIdentifier { get; set; }
    }
}
