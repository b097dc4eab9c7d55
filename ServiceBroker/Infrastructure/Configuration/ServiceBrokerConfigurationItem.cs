/*
 * Defines one broker configuration entry as it appears in the JSON, plus helpers that turn it into
 * loader parameters or parse a broker type name.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using ServiceBroker.Infrastructure.Dto;

namespace ServiceBroker.Infrastructure.Configuration;

public class ServiceBrokerConfigurationItem
{
    [JsonProperty("name")]
    public string Name { get; set; }

    [JsonProperty("machineId")]
    public string MachineId { get; set; }

    [JsonProperty("moduleId")]
    public string ModuleId { get; set; }

    [JsonProperty("serviceName")]
    public string ServiceName { get; set; }

    [JsonProperty("serviceId")]
    public string ServiceId { get; set; }

    [JsonProperty("logicUnitId")]
    public string LogicUnitId { get; set; }

    /// <summary>
    /// StringEnumConverter reads and writes this field as the enum member's name rather than its
    /// number.
    /// </summary>
    [JsonProperty("serviceBrokerType")]
    [JsonConverter(typeof(StringEnumConverter))]
    public ServiceBrokerConfigurationBrokerTypeEnum ServiceBrokerType { get; set; }
}

public static class ServiceBrokerConfigurationExt
{
    /// <summary>
    /// Copies only the machine, module, service id and service name. Name, LogicUnitId and
    /// ServiceBrokerType are not carried over.
    /// </summary>
    public static PaganiniLoadingParamters ToLoaderParameters(this ServiceBrokerConfigurationItem config)
    {
        return new PaganiniLoadingParamters
               {
                   MachineIdentifier = config.MachineId, ModuleIdentifier = config.ModuleId, ServiceIdentifier = config.ServiceId, ServiceName = config.ServiceName
               };
    }

    public static ServiceBrokerConfigurationBrokerTypeEnum ServiceBrokerTypeEnumFromString(this string serviceBrokerType)
    {
        // Parsing ignores case, so "publisher" and "PUBLISHER" give the same member. An unknown
        // name throws ArgumentException.
        return Enum.Parse<ServiceBrokerConfigurationBrokerTypeEnum>(serviceBrokerType, true);
    }
}
