namespace WeR.Infrastructure.Interfaces.KafkaEvents
{
    /// <summary>
    /// Handles an event that an outside system sent.
    /// </summary>
    public interface IExternalSystemEventHandler
    {
        void HandleNewEvent(string originalMessage, ExternalSystemPayloadTypesEnum payloadType);
    }
}
