/*
 * A message consumer that also takes a QueueBlIdentifier through Init, in addition to the
 * HandleMessage and Dispose it inherits.
 */
using WeR.Infrastructure.ServiceBroker.Dto;

namespace ServiceBroker.Infrastructure.Interfaces.Consumer
{
    public interface IBlServiceBrokerMessageConsumerWrapper : IServiceBrokerMessageConsumer
    {
        void Init(QueueBlIdentifier blIdentifier);
    }
}
