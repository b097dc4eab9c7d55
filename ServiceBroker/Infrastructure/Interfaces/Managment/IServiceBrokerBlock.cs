/*
 * A pair of calls to block and later unblock the connection.
 */
namespace ServiceBroker.Infrastructure.Interfaces.Managment
{
    public interface IServiceBrokerBlock
    {
        void BlockConnection();
        void UnblockConnection();
    }
}
