/*
 * Builds the broker configuration collection from one of two sources. If an environment key is
 * set, the text comes from the database; otherwise, or when the database returns blank, it comes
 * from the local file.
 */
using WeR.Infrastructure.Configuration;
using WeR.Infrastructure.EnvironmentVariables;

namespace ServiceBroker.Infrastructure.Configuration;

public static class ServiceBrokerConfigurationLoader
{
    public static ServiceBrokerConfigurationCollection GetServiceBrokerConfigurationCollection()
    {
        var serviceBrokerConfiguration = string.Empty;
        var configKey = GetConfigKeyIfExists();
        if (!string.IsNullOrWhiteSpace(configKey))
        {
            serviceBrokerConfiguration = ServiceBrokerConfigurationDbLoader.GetServiceBrokerConfiguration(configKey);
        }

        // This also catches a database lookup that returned null or whitespace, so a key with no
        // stored row still falls back to the file.
        if (string.IsNullOrWhiteSpace(serviceBrokerConfiguration))
        {
            serviceBrokerConfiguration = ServiceBrokerConfigurationFileLoader.GetServiceBrokerConfiguration();
        }

        return ServiceBrokerConfigurationCollection.FromJsonString(serviceBrokerConfiguration);
    }

    private static string? GetConfigKeyIfExists()
    {
        // Read only from the environment provider. An unset variable yields string.Empty, which
        // skips the database lookup.
        return ConfigurationReaderHandler.Instance.GetValue<string>(EnvironmentVariableTypesEnum.SERVICEBROKER_CONFIG_KEY, string.Empty, ConfigurationProviderTypesEnum.Environment);
    }
}
