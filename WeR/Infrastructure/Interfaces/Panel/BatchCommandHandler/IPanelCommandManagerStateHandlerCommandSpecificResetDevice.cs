namespace WeR.Infrastructure.Interfaces.Panel.BatchCommandHandler
{
    /// <summary>
    /// Sends the ResetDevice command to a panel.
    /// </summary>
    public interface IPanelCommandManagerStateHandlerCommandSpecificResetDevice : IPanelCommandManagerStateHandlerCommandSpecific
    {
    }
}
