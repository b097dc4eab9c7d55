using Newtonsoft.Json;
using System;

namespace LORRITOR.EventUploader.Formatters.Common.Model.Entities
{
    /// <summary>
    /// Position reported with an event.
    /// </summary>
    public class Location
    {
        /// <summary>
        /// Longitude in WGS84 format
        /// </summary>
        [JsonProperty("Longitude", Required = Required.Always)]
        public float Longitude { get; set; }
        /// <summary>
        /// Latitude in WGS84 format
        /// </summary>
        [JsonProperty("Latitude", Required = Required.Always)]
        public float Latitude { get; set; }
        /// <summary>
        /// Horizontal accuracy in metres
        /// </summary>
        /// <example>6</example>
        [JsonProperty("HorizontalAccuracy", Required = Required.Always)]
        public float? HorizontalAccuracy { get; set; }
        /// <summary>
        /// Timestamp in UTC format. (for example: "2019-07-01T13:21:48Z")
        /// </summary>
        /// <example>2019-07-01T13:21:48Z</example>
        [JsonProperty("GPSTimestamp", Required = Required.Default)]
        public DateTime? GPSTimeStamp { get; set; }
    }
}
