using WeR.Infrastructure.Enums;

namespace WeR.Infrastructure.Interfaces.ServerEvent
{
    /// <summary>
    /// Builds the server event of a type.
    /// </summary>
    public interface IServerEventFactory
    {
        IServerEvent CreateServerEvent(ServerEventTypesEnum serverEventType, object data);
    }
}
