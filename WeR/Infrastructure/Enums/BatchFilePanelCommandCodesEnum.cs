namespace WeR.Infrastructure.Enums
{
    /// <summary>
    /// The commands a command batch can send its panels, named by the batch's file name; each
    /// names the handler registered for it.
    /// </summary>
    public enum BatchFilePanelCommandCodesEnum
    {
        DataSynchronisation,
        ModifyPanelTimeZoneData,
        ResetDevice,
        SendEventsLogFile
    }
}
