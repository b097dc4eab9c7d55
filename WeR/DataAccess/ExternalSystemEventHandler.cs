using WeR.Infrastructure.Interfaces.KafkaEvents;

namespace WeR.DataAccess
{
    /// <summary>
    /// Keeps the events that outside systems send (ExternalSystemEventTbl), with the kind of system.
    /// </summary>
    public class ExternalSystemEventHandler : DataAccessBase, IExternalSystemEventHandler
    {
        public void HandleNewEvent(string originalMessage, ExternalSystemPayloadTypesEnum payloadType)
        {
            ExecuteNonQuery("INSERT INTO ExternalSystemEventTbl (PayloadType, OriginalMessage) VALUES (@payloadType, @originalMessage)",
                ("@payloadType", (int)payloadType), ("@originalMessage", originalMessage));
        }
    }
}
