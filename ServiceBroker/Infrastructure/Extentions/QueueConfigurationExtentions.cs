/*
 * Copies host, credentials, virtual host, port and heartbeat onto a RabbitMQ ConnectionFactory
 * before it connects.
 */
using RabbitMQ.Client;
using WeR.Infrastructure.Interfaces.ServiceBroker;

namespace ServiceBroker.Infrastructure.Extentions;

public static class QueueConfigurationExtentions
{
    public static void Load(this ConnectionFactory connectionFactory, IConnectionFactoryConfiguration connectionFactoryConfiguration)
    {
        connectionFactory.HostName = connectionFactoryConfiguration.Host;
        connectionFactory.UserName = connectionFactoryConfiguration.UserName;
        connectionFactory.Password = connectionFactoryConfiguration.Password;
        connectionFactory.VirtualHost = connectionFactoryConfiguration.VirtualHost;
        connectionFactory.Port = connectionFactoryConfiguration.Port;
        // The heartbeat is given in whole seconds, so a value of 30 becomes a 30-second TimeSpan.
        // ConnectionConfiguration must not be null here.
        connectionFactory.RequestedHeartbeat = TimeSpan.FromSeconds(connectionFactoryConfiguration.ConnectionConfiguration.HeartBeatSeconds);
    }
}
