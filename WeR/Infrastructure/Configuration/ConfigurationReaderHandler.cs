using System;
using System.Globalization;
using WeR.Infrastructure.EnvironmentVariables;

namespace WeR.Infrastructure.Configuration
{
    /// <summary>
    /// Reads a setting from the environment variable named after the key; an unset or empty
    /// variable gives the default value.
    /// </summary>
    public class ConfigurationReaderHandler
    {
        public static readonly ConfigurationReaderHandler Instance = new ConfigurationReaderHandler();

        public T GetValue<T>(EnvironmentVariableTypesEnum key, T defaultValue = default, ConfigurationProviderTypesEnum provider = ConfigurationProviderTypesEnum.Environment)
        {
            var value = Environment.GetEnvironmentVariable(key.ToString());
            if (string.IsNullOrEmpty(value))
            {
                return defaultValue;
            }

            return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
        }
    }
}
