using System;
using System.ComponentModel;
using System.Configuration;

namespace WeR.Infrastructure.Interfaces.Helpers
{
    /// <summary>
    /// The program's application settings (appSettings of its .config file).
    /// </summary>
    public static class Config
    {
        /// <returns>the setting under key, or defaultValue when it is not set</returns>
        public static T GetSettingByKey<T>(string key, T defaultValue)
        {
            var value = ConfigurationManager.AppSettings[key];
            return string.IsNullOrEmpty(value) ? defaultValue : (T)TypeDescriptor.GetConverter(typeof(T)).ConvertFromInvariantString(value);
        }
    }
}
