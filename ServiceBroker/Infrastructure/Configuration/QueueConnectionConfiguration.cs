/*
 * Maps the topology JSON onto typed classes with Newtonsoft.Json, using the JsonProperty names as
 * keys. Load reads and parses the file on every call. GetExchange looks up the exchange of one
 * service identifier. The connection, exchange and queue classes implement the WeR.Infrastructure
 * interfaces that connection and publish/subscribe code take.
 */
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using WeR.Infrastructure.Interfaces.ServiceBroker;
using WeR.Infrastructure.ServiceBroker.Dto;
using WeR.Infrastructure.Utilities.Service;

namespace ServiceBroker.Infrastructure.Configuration;

/// <summary>
/// The broker topology, read from servicebrokertopology.json beside servicebrokerconfig.json: the
/// connection, and the exchange with its queues of each service identifier.
/// </summary>
public class QueueConnectionConfiguration
{
    [JsonProperty("connection")]
    public ConnectionFactoryConfiguration Connection { get; set; }

    [JsonProperty("services")]
    public Dictionary<string, ExchangeConfiguration> Services { get; set; }

    public static QueueConnectionConfiguration Load()
    {
        var targetFilePath = Path.Combine(ServiceUtilitiesHelper.GetServiceRootPath(), "servicebrokertopology.json");
        // A missing file makes File.ReadAllText throw, and an empty file deserializes to null.
        return JsonConvert.DeserializeObject<QueueConnectionConfiguration>(File.ReadAllText(targetFilePath));
    }

    public ExchangeConfiguration GetExchange(QueueConnectionConfigurationLoaderParameters parameters)
    {
        // An identifier missing from the map throws KeyNotFoundException. A file with no services
        // key leaves Services null, so this throws as well.
        return Services[parameters.ServiceIdentifier];
    }
}

public class ConnectionFactoryConfiguration : IConnectionFactoryConfiguration, IConnectionConfiguration
{
    [JsonProperty("host")]
    public string Host { get; set; }

    [JsonProperty("userName")]
    public string UserName { get; set; }

    [JsonProperty("password")]
    public string Password { get; set; }

    [JsonProperty("virtualHost")]
    public string VirtualHost { get; set; }

    [JsonProperty("port")]
    public int Port { get; set; }

    [JsonProperty("heartBeatSeconds")]
    public int HeartBeatSeconds { get; set; }

    /// <summary>
    /// Returns the same object, since the class serves as both the factory configuration and the
    /// connection configuration.
    /// </summary>
    [JsonIgnore]
    public IConnectionConfiguration ConnectionConfiguration => this;
}

public class ExchangeConfiguration : IExchangePubConfiguration, IExchangeSubConfiguration
{
    [JsonProperty("exchange")]
    public string Name { get; set; }

    [JsonProperty("queues")]
    public List<QueueConfiguration> Queues { get; set; }

    /// <summary>
    /// Both interfaces see the same list, typed through IQueueConfiguration.
    /// </summary>
    IEnumerable<IQueueConfiguration> IExchangePubConfiguration.Queues => Queues;

    IEnumerable<IQueueConfiguration> IExchangeSubConfiguration.Queues => Queues;
}

public class QueueConfiguration : IQueueConfiguration
{
    [JsonProperty("name")]
    public string Name { get; set; }

    [JsonProperty("consumerName")]
    public string ConsumerName { get; set; }

    /// <summary>
    /// Newtonsoft leaves a member that is absent from the JSON at its initializer, so a queue
    /// without these keys gets prefetch 1 and 3 retries.
    /// </summary>
    [JsonProperty("prefetchCount")]
    public ushort PrefetchCount { get; set; } = 1;

    [JsonProperty("maxRetries")]
    public int MaxRetries { get; set; } = 3;
}
