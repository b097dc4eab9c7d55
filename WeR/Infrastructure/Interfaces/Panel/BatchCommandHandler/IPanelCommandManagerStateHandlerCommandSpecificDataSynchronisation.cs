namespace WeR.Infrastructure.Interfaces.Panel.BatchCommandHandler
{
    /// <summary>
    /// Sends the DataSynchronisation command to a panel.
    /// </summary>
    public interface IPanelCommandManagerStateHandlerCommandSpecificDataSynchronisation : IPanelCommandManagerStateHandlerCommandSpecific
    {
    }
}
