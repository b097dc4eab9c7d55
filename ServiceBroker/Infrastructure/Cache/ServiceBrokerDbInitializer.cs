/*
 * Builds parameters from no source: each BuildParameters call returns a new default-constructed
 * parameter object, so callers never share one instance.
 */
using ServiceBroker.Infrastructure.Dto;
using ServiceBroker.Infrastructure.Configuration;

namespace ServiceBroker.Infrastructure.Cache
{
    public class ServiceBrokerDbInitializer : IServiceBrokerInitializer
    {
        public PaganiniLoadingParamters BuildParameters()
        {
            return new PaganiniLoadingParamters();
        }

        public string ServiceId { get; set; }

        public string LogicUnitId { get; set; }

        public string ServiceBrokerType { get; set; }
    }
}
