/*
 * Holds the ids that identify a service to the broker loader, and projects them into the queue
 * connection loader's parameter type.
 */
using WeR.Infrastructure.ServiceBroker.Dto;

namespace ServiceBroker.Infrastructure.Dto;

public class PaganiniLoadingParamters
{
    public string ModuleIdentifier { get; set; }
    public string MachineIdentifier { get; set; }
    public string ServiceName { get; set; }
    public string ServiceIdentifier { get; set; }

    /// <summary>
    /// MachineIdentifier is not copied, so the queue connection parameters carry only module,
    /// service id and service name.
    /// </summary>
    public QueueConnectionConfigurationLoaderParameters ToQueueConnectionConfigurationLoaderParameters()
    {
        return new QueueConnectionConfigurationLoaderParameters
               {
                   ModuleIdentifier = ModuleIdentifier,
                   ServiceIdentifier = ServiceIdentifier,
                   ServiceName = ServiceName,
               };
    }
}

public class PaganiniLoadingParamtersBuilder
{
    /// <summary>
    /// Leaves MachineIdentifier null. Callers that need a machine id must set it afterwards.
    /// </summary>
    public static PaganiniLoadingParamters Build(string moduleIdentifier, string serviceIdentifier, string serviceName)
    {
        return new PaganiniLoadingParamters
               {
                   ModuleIdentifier = moduleIdentifier,
                   ServiceIdentifier = serviceIdentifier,
                   ServiceName = serviceName
               };
    }
}
