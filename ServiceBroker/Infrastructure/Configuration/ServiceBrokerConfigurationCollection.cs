/*
 * Holds the broker configuration entries read from JSON and looks them up by broker type, or by
 * type plus logic unit. The loader builds it through FromJsonString, and the lookups then filter
 * the Configurations list.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace ServiceBroker.Infrastructure.Configuration;

public class ServiceBrokerConfigurationCollection
{
    [JsonProperty("configurations")]
    public List<ServiceBrokerConfigurationItem> Configurations { get; set; }

    /// <summary>
    /// Starts Configurations as an empty list, so JSON with no "configurations" key still gives a
    /// list to filter.
    /// </summary>
    private ServiceBrokerConfigurationCollection()
    {
        Configurations = [];
    }

    public static ServiceBrokerConfigurationCollection FromJsonString(string configurationString)
    {
        // If the text deserializes to null, as the empty string does, this returns an empty
        // collection instead of null.
        return JsonConvert.DeserializeObject<ServiceBrokerConfigurationCollection>(configurationString) ?? new ServiceBrokerConfigurationCollection();
    }

    public List<ServiceBrokerConfigurationItem> GetConfigurationsByType(ServiceBrokerConfigurationBrokerTypeEnum serviceBrokerType)
    {
        return Configurations.Where(o => o.ServiceBrokerType == serviceBrokerType).ToList();
    }

    public ServiceBrokerConfigurationItem GetByItemBy(string logicUnitId, ServiceBrokerConfigurationBrokerTypeEnum serviceBrokerType)
    {
        // The logic unit match ignores case, so "Lu1" matches "LU1". The result is null when
        // nothing matches.
        return GetConfigurationsByType(serviceBrokerType)
            .FirstOrDefault(o => o.LogicUnitId.Equals(logicUnitId, StringComparison.InvariantCultureIgnoreCase));
    }
}
