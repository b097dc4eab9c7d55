using LORRITOR.EventUploader.Formatters.Common.Model.Enums;
using Newtonsoft.Json;
using System;

namespace LORRITOR.EventUploader.Formatters.Common.Model.Entities
{
    /// <summary>
    /// Panel section sent with each event.
    /// </summary>
    public class PanelDetails
    {
        /// <summary>
        /// Panel device type:
        /// 1 = CP
        /// 2 = C7000
        /// 3 = Virtual
        /// </summary>
        [JsonProperty("Type", Required = Required.Always)]
        public EupPanelDeviceTypes Type { get; set; }

        /// <summary>
        /// Device's serial number
        /// </summary>
        /// <example>123456789</example>
        [JsonProperty("SerialNumber", Required = Required.AllowNull)]
        public string SerialNumber { get; set; }

        /// <summary>
        /// Device's service provider serial number
        /// </summary>
        /// <example>12345</example>
        [JsonProperty("ServiceProviderSerialNumber", Required = Required.AllowNull)]
        public string ServiceProviderSerialNumber { get; set; }
    }
}
