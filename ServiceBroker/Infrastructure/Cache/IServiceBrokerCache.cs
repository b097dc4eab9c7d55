/*
 * Declares lookups that return a publisher proxy, or a typed broker object found by logic unit id
 * and broker type or by a configuration item, plus a hook for service shutdown.
 */
using ServiceBroker.Infrastructure.Configuration;
using ServiceBroker.Infrastructure.Dto;
using ServiceBroker.Infrastructure.Interfaces;

namespace ServiceBroker.Infrastructure.Cache
{
    public interface IServiceBrokerCache
    {
        IPaganiniPublisherProxy GetPublisherProxy(string logicUnitId);

        IPaganiniPublisherProxy GetPublisherProxy(string logicUnitId, PaganiniLoadingParamters loadingParameters);

        T Get<T>(string logicUnitId, ServiceBrokerConfigurationBrokerTypeEnum serviceBrokerType) where T : class, IPaganini;

        /// <summary>
        /// Unlike the overload above, T here must be a consumer type.
        /// </summary>
        T Get<T>(ServiceBrokerConfigurationItem serviceBrokerConfigurationItem) where T : class, IPaganiniConsumer;

        void OnServiceStop();
    }
}
