using Newtonsoft.Json;

namespace LORRITOR.EventUploader.Formatters.Common.Model.Entities
{
    /// <summary>
    /// Identifies the application and mobile device that sent the alert. Both keys must be present
    /// and non-null.
    /// </summary>
    public class ClientInformation
    {
        /// <summary>
        /// Application type which is sending the alert
        /// </summary>
        /// <example>LifeStream</example>
        [JsonProperty("ApplicationType", Required = Required.Always)]
        public string ApplicationType { get; set; }
        /// <summary>
        /// Mobile device ID
        /// </summary>
        /// <example>97446c154e2f4bbf</example>
        [JsonProperty("MobileDeviceId", Required = Required.Always)]
        public string MobileDeviceId { get; set; }
    }
}
