using WeR.Infrastructure.Interfaces.ServerEvent;

namespace WeR.DataAccess
{
    /// <summary>
    /// Keeps the events that the server raises (ServerEventTbl): the panel and device they are
    /// about, and the event as it travels.
    /// </summary>
    public class ServerEventHandler : DataAccessBase, IServerEventHandler
    {
        public void HandleNewEvent(IServerEvent serverEvent, string serializedServerEvent)
        {
            ExecuteNonQuery("INSERT INTO ServerEventTbl (ServerEventType, CpId, Account, DeviceId, SerializedServerEvent) VALUES (@serverEventType, @panelId, @account, @deviceId, @serializedServerEvent)",
                ("@serverEventType", (int)serverEvent.ServerEventType), ("@panelId", serverEvent.PanelId), ("@account", serverEvent.Account), ("@deviceId", serverEvent.DeviceId),
                ("@serializedServerEvent", serializedServerEvent));
        }
    }
}
