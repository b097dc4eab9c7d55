/*
 * Fetches the broker configuration text stored under a key, using the data-access service resolved
 * from the IoC container.
 */
using WeR.Infrastructure.Infrastructure.Ioc;
using WeR.Infrastructure.Interfaces.ServiceBroker;

namespace ServiceBroker.Infrastructure.Configuration;

public static class ServiceBrokerConfigurationDbLoader
{
    internal static string GetServiceBrokerConfiguration(string configKey)
    {
        // The container resolves the service on every call, so IServiceBrokerDataAccess must be
        // registered before the first load.
        return IocManager.Instance.Resolve<IServiceBrokerDataAccess>().GetServiceBrokerConfigurationForServiceByKey(configKey);
    }
}
