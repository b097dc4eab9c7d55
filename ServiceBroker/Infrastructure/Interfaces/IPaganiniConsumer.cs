using ServiceBroker.Infrastructure.Interfaces.Managment;

namespace ServiceBroker.Infrastructure.Interfaces
{
    /// <summary>
    /// Listens on a logic unit's queues and hands each message to its business-logic consumer.
    /// </summary>
    public interface IPaganiniConsumer : IPaganini, IServiceBrokerStop
    {
    }
}
