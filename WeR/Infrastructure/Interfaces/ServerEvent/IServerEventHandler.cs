namespace WeR.Infrastructure.Interfaces.ServerEvent
{
    /// <summary>
    /// Handles an event that the server raised.
    /// </summary>
    public interface IServerEventHandler
    {
        void HandleNewEvent(IServerEvent serverEvent, string serializedServerEvent);
    }
}
