namespace WeR.Infrastructure.Enums
{
    /// <summary>
    /// The arguments a command batch can give its command.
    /// </summary>
    public enum BatchFilePanelCommandArgumentCodesEnum
    {
        ResetDeviceReason,
        ResetDeviceConection
    }
}
