namespace WeR.Infrastructure.Interfaces.Panel.BatchCommandHandler
{
    /// <summary>
    /// Sends the SendEventsLogFile command to a panel.
    /// </summary>
    public interface IPanelCommandManagerStateHandlerCommandSpecificSendEventsLogFile : IPanelCommandManagerStateHandlerCommandSpecific
    {
    }
}
