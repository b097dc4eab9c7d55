/*
 * Builds loading parameters from the application configuration file. It reads the
 * ServiceBrokerConfiguration section and converts it using the LogicUnitId and ServiceBrokerType
 * properties, so both must be set before BuildParameters is called.
 */
using ServiceBroker.Infrastructure.Configuration;
using ServiceBroker.Infrastructure.Dto;
using System.Configuration;

namespace ServiceBroker.Infrastructure.Cache
{
    public class ServiceBrokerConfigInitializer : IServiceBrokerInitializer
    {
        public PaganiniLoadingParamters BuildParameters()
        {
            var serviceBrokerConfiguration = GetServiceBrokerConfigurationSection();

            return serviceBrokerConfiguration.ToLoaderParameters(LogicUnitId, ServiceBrokerType);
        }

        private ServiceBrokerConfigurationSection GetServiceBrokerConfigurationSection()
        {
            // The cast throws InvalidCastException if a section with this name is registered under
            // another handler type.
            return (ServiceBrokerConfigurationSection)ConfigurationManager.GetSection("ServiceBrokerConfiguration");
        }

        public string ServiceId { get; set; }

        public string LogicUnitId { get; set; }

        public string ServiceBrokerType { get; set; }
    }
}
