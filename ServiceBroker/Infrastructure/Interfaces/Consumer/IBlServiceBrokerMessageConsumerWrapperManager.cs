/*
 * A message consumer whose Init is handed another IServiceBrokerMessageConsumer, with both sharing
 * the same HandleMessage contract.
 */
namespace ServiceBroker.Infrastructure.Interfaces.Consumer
{
    public interface IBlServiceBrokerMessageConsumerWrapperManager : IServiceBrokerMessageConsumer
    {
        void Init(IServiceBrokerMessageConsumer blServiceBrokerMessageConsumer);
    }
}
