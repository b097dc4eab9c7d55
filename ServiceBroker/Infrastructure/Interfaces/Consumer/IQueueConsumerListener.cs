/*
 * A listener on one queue, bound through Init to a RabbitMQ channel, a queue configuration, an
 * exchange name and the consumer manager it is given, and also carrying queue-worker and stop
 * members.
 */
using RabbitMQ.Client;
using WeR.Infrastructure.Interfaces.ServiceBroker;
using ServiceBroker.Infrastructure.Interfaces.Managment;

namespace ServiceBroker.Infrastructure.Interfaces.Consumer
{
    public interface IQueueConsumerListener : IQueueWorker, IServiceBrokerStop
    {
        void Init(IChannel channel, IQueueConfiguration queueConfiguration,string exchangeName, IBlServiceBrokerMessageConsumerWrapperManager blServiceBrokerWrapper);
    }
}
