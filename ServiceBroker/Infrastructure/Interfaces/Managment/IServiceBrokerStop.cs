/*
 * Two-stage stop contract, PrepareToStop and ForceStop, extended by IListenerManager and
 * IQueueConsumerListener.
 */
namespace ServiceBroker.Infrastructure.Interfaces.Managment
{
    public interface IServiceBrokerStop
    {
        void PrepareToStop();
        void ForceStop();
    }
}
