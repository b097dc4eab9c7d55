/*
 * Serializable event message reporting a file download's outcome: the file type, result code, and
 * the configuration set and batch it belongs to.
 */
using System;

namespace BL.PanelDetections.Alert
{
    [Serializable]
    public class EHCP_EVENT_FILE_DOWNLOAD_RESULT : EHCP_EVENT_MESSAGE, WeR.Infrastructure.Interfaces.AdlEventModel.IEHCP_EVENT_FILE_DOWNLOAD_RESULT
    {
        /// <summary>
        /// Both numeric identifiers start at zero until assigned.
        /// </summary>
        public EHCP_EVENT_FILE_DOWNLOAD_RESULT()
        {
            configurationSetId = 0;
            BatchIdentifier = 0;
        }
        public WeR.Infrastructure.Enums.AdlEventModel.FileDownloadTypes fileType { get; set; }
        public WeR.Infrastructure.Enums.AdlEventModel.FileDownloadResultCode result { get; set; }
        public int configurationSetId { get; set; }
        public int BatchIdentifier { get; set; }
    }
}
