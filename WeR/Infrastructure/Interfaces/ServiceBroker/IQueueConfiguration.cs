namespace WeR.Infrastructure.Interfaces.ServiceBroker
{
    /// <summary>
    /// A queue of an exchange; it is bound under its own name.
    /// </summary>
    public interface IQueueConfiguration
    {
        string Name { get; }

        /// <summary> The registration name of the business-logic consumer; none on a queue that is only published to. </summary>
        string ConsumerName { get; }

        ushort PrefetchCount { get; }

        /// <summary> How often a failed message is delivered again before it goes to the dead-letter queue. </summary>
        int MaxRetries { get; }
    }
}
