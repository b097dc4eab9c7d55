namespace WeR.Infrastructure.Enums.AdlEventModel
{
    /// <summary>
    /// The result a panel reports for a file download, in two decimal digits.
    /// </summary>
    public enum FileDownloadResultCode
    {
        INSTALLATION_TOOL_SUCCESS,
        CONFIGURATION_LOAD_FAILED_DUE_TO_FIRMWARE_MISMATCH,
        FILE_LOAD_SUCCESS = INSTALLATION_TOOL_SUCCESS
    }
}
