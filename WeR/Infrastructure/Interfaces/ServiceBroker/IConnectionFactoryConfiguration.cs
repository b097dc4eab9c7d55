namespace WeR.Infrastructure.Interfaces.ServiceBroker
{
    /// <summary>
    /// Where and how to connect to the message broker.
    /// </summary>
    public interface IConnectionFactoryConfiguration
    {
        string Host { get; }

        string UserName { get; }

        string Password { get; }

        string VirtualHost { get; }

        int Port { get; }

        IConnectionConfiguration ConnectionConfiguration { get; }
    }
}
