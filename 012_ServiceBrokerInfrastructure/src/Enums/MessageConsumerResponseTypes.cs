namespace ServiceBroker.Infrastructure.Enums
{
    /// <summary>
    /// Zero means success, so a default value reads as Ok.
    /// </summary>
    public enum MessageConsumerResponseTypes
    {
        Ok = 0,
        Error = 1,
    }
}
