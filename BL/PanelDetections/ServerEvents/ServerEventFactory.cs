using WeR.Infrastructure.Entites;
using WeR.Infrastructure.Enums;
using WeR.Infrastructure.Interfaces.ServerEvent;

namespace BL.PanelDetections.ServerEvents
{
    /// <summary>
    /// Builds a server event of a type; the caller fills in its panel, device and times.
    /// </summary>
    public class ServerEventFactory : IServerEventFactory
    {
        public IServerEvent CreateServerEvent(ServerEventTypesEnum serverEventType, object data)
        {
            return new PanelServerEvent { ServerEventType = serverEventType };
        }
    }
}
