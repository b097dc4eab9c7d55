using Newtonsoft.Json;

namespace LORRITOR.EventUploader.Formatters.Common.Model.Entities
{
    /// <summary>
    /// Account section sent with each event.
    /// </summary>
    public class AccountDetails
    {
        /// <summary>
        /// Service provider's account number
        /// </summary>
        /// <example>12345</example>
        [JsonProperty("ServiceProviderAccountNumber", Required = Required.AllowNull)]
        public string ServiceProviderAccountNumber { get; set; }

        /// <summary>
        /// Account service package code
        /// </summary>
        /// <example>303</example>
        [JsonProperty("ServicePackage", Required = Required.Always)]
        public string ServicePackageCode { get; set; }
    }
}
