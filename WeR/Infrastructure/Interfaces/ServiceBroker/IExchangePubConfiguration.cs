/*
 * An exchange to publish to, given by name, with its queues; it has the same shape as the
 * subscribe configuration.
 */
using System.Collections.Generic;

namespace WeR.Infrastructure.Interfaces.ServiceBroker
{
    public interface IExchangePubConfiguration
    {
        string Name { get; }

        IEnumerable<IQueueConfiguration> Queues { get; }
    }
}
