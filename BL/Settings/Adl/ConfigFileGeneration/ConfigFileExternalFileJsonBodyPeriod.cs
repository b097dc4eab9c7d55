/*
 * Models one period entry of an external-file JSON body, where the id and 24-hour flag must be
 * present and the start and end times are optional and parsed by a time converter. After Json.NET
 * fills the properties, the base class's OnDeserialized hook runs.
 */
using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using BL.Settings.Adl.ConfigFileGeneration;

namespace BL.Settings.Adl.ConfigFileGeneration
{
    internal class ConfigFileExternalFileJsonBodyPeriod : ConfigFileExternalFileJsonBodyItemBase
    {
        /// <summary>
        /// Placeholder date both times start with, so a period whose JSON omits startTime or
        /// endTime keeps this value.
        /// </summary>
        readonly DateTime _emptyDateTime = new DateTime(2000, 1, 1, 0, 0, 0);

        public ConfigFileExternalFileJsonBodyPeriod()
        {
            StartTime = _emptyDateTime;
            EndTime = _emptyDateTime;
        }

        [JsonProperty("id", Required = Required.Always)]
        public int Id { get; set; }

        [JsonProperty("is24Hours", Required = Required.Always)]
        public bool Is24Hours { get; set; }

        [JsonConverter(typeof(ConfigFileJsonTimeToDateTimeConverter))]
        [JsonProperty("startTime", DefaultValueHandling = DefaultValueHandling.Ignore, Required = Required.Default)]
        public DateTime StartTime { get; set; }

        [JsonConverter(typeof(ConfigFileJsonTimeToDateTimeConverter))]
        [JsonProperty("endTime", DefaultValueHandling = DefaultValueHandling.Ignore, Required = Required.Default)]
        public DateTime EndTime { get; set; }

        /// <summary>
        /// Json.NET invokes this once all properties are populated, so the base hook sees the final
        /// Id, Is24Hours and times.
        /// </summary>
        [OnDeserialized]
        internal void OnDeserializedMethod(StreamingContext context)
        {
            OnDeserialized();
        }
    }
}
