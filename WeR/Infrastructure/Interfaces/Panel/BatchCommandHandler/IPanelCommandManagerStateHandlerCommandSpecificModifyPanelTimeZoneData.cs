namespace WeR.Infrastructure.Interfaces.Panel.BatchCommandHandler
{
    /// <summary>
    /// Sends the ModifyPanelTimeZoneData command to a panel.
    /// </summary>
    public interface IPanelCommandManagerStateHandlerCommandSpecificModifyPanelTimeZoneData : IPanelCommandManagerStateHandlerCommandSpecific
    {
    }
}
