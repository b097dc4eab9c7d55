using Newtonsoft.Json;
using System.Runtime.Serialization;

namespace BL.Settings.Adl.ConfigFileGeneration
{
    /// <summary>
    /// Represents a mobile operator item of an external file body.
    /// </summary>
    internal class ConfigFileExternalFileJsonBodyMobileOperator : ConfigFileExternalFileJsonBodyItemBase
    {
        /// <summary>
        /// Only "id" is Required.Always, so a missing id fails reading; other absent fields keep
        /// their defaults: zero or null.
        /// </summary>
        private int id;
        private int networkCode;
        private string apn;
        private string user;
        private string password;

        /// <summary>
        ///  Unique identifier for the Mobile Operator document
        /// </summary>
        [JsonProperty("id", Required = Required.Always)]
        public int Id { get => id; set => id = value; }
        /// <summary>
        ///  Mobile network code
        /// </summary>
        [JsonProperty("networkCode", Required = Required.Default)]
        public int NetworkCode { get => networkCode; set => networkCode = value; }
        /// <summary>
        ///  Access point name
        /// </summary>
        [JsonProperty("apn", Required = Required.Default)]
        public string Apn { get => apn; set => apn = value; }
        /// <summary>
        ///  User name to use for accessing this operator
        /// </summary>
        [JsonProperty("user", Required = Required.Default)]
        public string User { get => user; set => user = value; }
        /// <summary>
        ///  Password to use for accessing this operator
        /// </summary>
        [JsonProperty("password", Required = Required.Default)]
        public string Password { get => password; set => password = value; }

        /// <summary>
        /// Json.NET calls this by attribute after reading the object; the StreamingContext
        /// parameter is needed for the method to be recognized.
        /// </summary>
        [OnDeserialized]
        internal void OnDeserializedMethod(StreamingContext context)
        {
            // Hands control to the shared post-load step in the base class once Json.NET has
            // filled every property, so that step sees the complete entry.
            OnDeserialized();
        }
    }
}
