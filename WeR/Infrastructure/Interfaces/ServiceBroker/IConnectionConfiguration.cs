/*
 * The only connection setting is the heartbeat interval, in seconds.
 */
namespace WeR.Infrastructure.Interfaces.ServiceBroker
{
    public interface IConnectionConfiguration
    {
        int HeartBeatSeconds { get; }
    }
}
