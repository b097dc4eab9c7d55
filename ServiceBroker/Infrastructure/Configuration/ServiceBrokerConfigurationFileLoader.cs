/*
 * Reads servicebrokerconfig.json from the service root folder as raw text. This is the fallback
 * source when the database gives nothing.
 */
using WeR.Infrastructure.Logging;
using WeR.Infrastructure.Logging.Entites;
using WeR.Infrastructure.Utilities.Service;

namespace ServiceBroker.Infrastructure.Configuration;

public static class ServiceBrokerConfigurationFileLoader
{
    private static readonly Logger Logger = new (typeof(ServiceBrokerConfigurationFileLoader), WeRLogicalUnit.ServiceBroker);

    internal static string GetServiceBrokerConfiguration()
    {
        var targetFilePath = Path.Combine(ServiceUtilitiesHelper.GetServiceRootPath(), "servicebrokerconfig.json");
        // When the file is missing, this logs a warning and returns an empty string, which later
        // parses to an empty collection.
        if (!File.Exists(targetFilePath))
        {
            Logger.Warn(nameof(GetServiceBrokerConfiguration), $"Rabbit Configuration file not found. Path: {targetFilePath}");
            return string.Empty;
        }

        var configurationString = File.ReadAllText(targetFilePath);
        // An empty file is logged as an error but is not treated as a failure. Its empty text is
        // returned and handled like a missing file.
        if (string.IsNullOrEmpty(configurationString))
        {
            Logger.ErrorWithoutException(nameof(GetServiceBrokerConfiguration), "Unable to read Rabbit Configuration");
        }

        return configurationString;
    }
}
