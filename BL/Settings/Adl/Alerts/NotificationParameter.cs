/*
 * A single alert attribute key/value pair. In JSON it appears as "name" and "value", with the key
 * written as its enum member name.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.Runtime.Serialization;
using WeR.Infrastructure.Enums;
using WeR.Infrastructure.Interfaces.Alerts;
using WeR.Infrastructure.Logging.Entites;

namespace BL.Settings.Adl.Alerts
{
    [Serializable]
    [DataContract]
    public class NotificationParameter : INotificationParameter
    {
        private AlertAttributeTypeEnum _key;
        private string _value;

        /// <summary>
        /// StringEnumConverter writes and reads the enum by member name instead of its numeric
        /// value.
        /// </summary>
        [JsonProperty("name")]
        [JsonConverter(typeof(StringEnumConverter))]
        public AlertAttributeTypeEnum Key { get=>_key; set=>_key = value; }
        [JsonProperty("value")]
        public string Value { get=>_value; set=>_value = value; }

    }
}
