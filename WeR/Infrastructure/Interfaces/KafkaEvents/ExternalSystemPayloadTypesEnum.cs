namespace WeR.Infrastructure.Interfaces.KafkaEvents
{
    /// <summary>
    /// The kind of an outside system's event: from the central (Kafka) or a peripheral (Pers) system.
    /// </summary>
    public enum ExternalSystemPayloadTypesEnum
    {
        WeRCentralEvents,
        WeRPeripheralEvents
    }
}
