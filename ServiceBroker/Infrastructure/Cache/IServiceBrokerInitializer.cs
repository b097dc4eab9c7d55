/*
 * Declares a builder of loading parameters, plus the service, logic unit and broker type strings
 * an implementation may use to build them.
 */
using ServiceBroker.Infrastructure.Dto;

namespace ServiceBroker.Infrastructure.Cache
{
    public interface IServiceBrokerInitializer
    {
        PaganiniLoadingParamters BuildParameters();

        string ServiceId { get; set; }

        string LogicUnitId { get; set; }

        string ServiceBrokerType { get; set; }
    }
}
