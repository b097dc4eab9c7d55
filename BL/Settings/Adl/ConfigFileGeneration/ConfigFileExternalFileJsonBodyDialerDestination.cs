namespace BL.Settings.Adl.ConfigFileGeneration
{
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;
    using System.Runtime.Serialization;
    using WeR.Infrastructure.Interfaces.ConfigurationFileCreation;

    /// <summary>
    /// External file for dialer destination data.
    /// </summary>
    internal class ConfigFileExternalFileJsonBodyDialerDestination : ConfigFileExternalFileJsonBodyItemBase
    {
        /// <summary>
        /// The dialer destination ID.
        /// </summary>
        private int id;

        /// <summary>
        /// The destination type.
        /// Used to indicate if the destination direction is inbound, outbound or another type.
        /// </summary>
        private AdlConfigFileDialerDestinationTypeEnum? destinationType;

        /// <summary>
        /// The interface that communicates with the destination.
        /// </summary>
        private AdlConfigFileDialerCommunicationInterfaceTypeEnum? communicationInterface;

        /// <summary>
        /// The communication protocol use with the destination.
        /// </summary>
        private AdlConfigFileDialerProtocolTypeEnum? protocol;

        /// <summary>
        /// The protocol flavor version.
        /// </summary>
        private AdlConfigFileDialerProtocolFlavorTypeEnum? protocolFlavor;

        /// <summary>
        /// The type of address being used for the destination.
        /// </summary>
        private AdlConfigFileDialerAddressTypeEnum? addressType;

        /// <summary>
        /// The address of the destination.
        /// </summary>
        private string address;

        /// <summary>
        /// The port number used to reach the destination.
        /// </summary>
        private int? port;

        /// <summary>
        /// The IP protocol used to communicate to the destination.
        /// </summary>
        private AdlConfigFileDialerIpProtocolTypeEnum? ipProtocol;

        /// <summary>
        /// The emergency number.
        /// </summary>
        private string emergencyNumber;

        /// <summary>
        /// The call handling mode.
        /// </summary>
        private AdlConfigFileDialerCallHandlingTypeEnum? callHandling;

        /// <summary>
        /// A user name.
        /// </summary>
        private string userName;

        /// <summary>
        /// The amount of time in seconds of delay to send on hold MRQ when destination MRD connect fails.
        /// </summary>
        private int? scaipOnHoldMrqDelayInSeconds;

        /// <summary>
        /// The amount of time in minutes of people hold announcement MRQ duration.
        /// </summary>
        private int? scaipOnHoldMrqDurationInMinutes;

        /// <summary>
        /// Initialises a new instance of the <see cref="ConfigFileExternalFileJsonBodyDialerDestination"/> class.
        /// </summary>
        public ConfigFileExternalFileJsonBodyDialerDestination()
        {
            // Defaults here only survive for keys absent from the JSON, since every member except
            // the ID uses Required.Default. An explicit JSON null still overwrites them, so the
            // string properties can end up null even though they start empty.
            this.DestinationType = null;
            this.CommunicationInterface = null;
            this.Protocol = null;
            this.ProtocolFlavor = null;
            this.AddressType = null;
            // Address, EmergencyNumber and UserName start as empty strings rather than null, so a
            // destination built in code without these keys never carries a null for them.
            this.Address = string.Empty;
            // A null Port means no port was given, which is different from a port of zero.
            this.Port = null;
            this.IpProtocol = null;
            this.EmergencyNumber = string.Empty;
            this.CallHandling = null;
            this.UserName = string.Empty;
            // Both SCAIP hold timings stay null unless the file supplies them. Consumers must
            // treat null as unset rather than as a zero delay or duration.
            this.ScaipOnHoldMrqDelayInSeconds = null;
            this.ScaipOnHoldMrqDurationInMinutes = null;
        }

        /// <summary>
        /// Gets or sets the ID.
        /// </summary>
        /// <value>The ID.</value>
        [JsonProperty("id", Required = Required.Always)]
        public int Id
        {
            // The ID is Required.Always, so deserialization throws when the "id" key is missing or
            // null. The default of 0 therefore never comes from a successfully read file.
            get { return this.id; }
            set { this.id = value; }
        }

        /// <summary>
        /// Gets or sets the type of the destination.
        /// </summary>
        /// <value>The type of the destination.</value>
        [JsonConverter(typeof(StringEnumConverter))]
        [JsonProperty("type", Required = Required.Default)]
        public AdlConfigFileDialerDestinationTypeEnum? DestinationType
        {
            // StringEnumConverter reads and writes this value as the enum member name, for example
            // "type": "Name". A name that matches no member makes deserialization fail instead of
            // yielding null.
            get { return this.destinationType; }
            set { this.destinationType = value; }
        }

        /// <summary>
        /// Gets or sets the communication interface.
        /// </summary>
        /// <value>The communication interface.</value>
        [JsonConverter(typeof(StringEnumConverter))]
        [JsonProperty("communicationInterface", Required = Required.Default)]
        public AdlConfigFileDialerCommunicationInterfaceTypeEnum? CommunicationInterface
        {
            // Like the other converted enums, this value travels as a member name, so renaming an
            // enum member changes the accepted JSON.
            get { return this.communicationInterface; }
            set { this.communicationInterface = value; }
        }

        /// <summary>
        /// Gets or sets the protocol.
        /// </summary>
        /// <value>The protocol.</value>
        [JsonConverter(typeof(StringEnumConverter))]
        [JsonProperty("protocol", Required = Required.Default)]
        public AdlConfigFileDialerProtocolTypeEnum? Protocol
        {
            get { return this.protocol; }
            set { this.protocol = value; }
        }

        /// <summary>
        /// Gets or sets the protocol flavor.
        /// </summary>
        /// <value>The protocol flavor.</value>
        [JsonConverter(typeof(StringEnumConverter))]
        [JsonProperty("protocolFlavor", Required = Required.Default)]
        public AdlConfigFileDialerProtocolFlavorTypeEnum? ProtocolFlavor
        {
            get { return this.protocolFlavor; }
            set { this.protocolFlavor = value; }
        }

        /// <summary>
        /// Gets or sets the type of the address.
        /// </summary>
        /// <value>The type of the address.</value>
        [JsonProperty("addressType", Required = Required.Default)]
        public AdlConfigFileDialerAddressTypeEnum? AddressType
        {
            // This enum has no StringEnumConverter of its own, so it is written with the
            // serializer's default enum handling rather than as a member name.
            get { return this.addressType; }
            set { this.addressType = value; }
        }

        /// <summary>
        /// Gets or sets the address.
        /// </summary>
        /// <value>The address.</value>
        [JsonProperty("address", Required = Required.Default)]
        public string Address
        {
            get { return this.address; }
            set { this.address = value; }
        }

        /// <summary>
        /// Gets or sets the port.
        /// </summary>
        /// <value>The port.</value>
        [JsonProperty("port", Required = Required.Default)]
        public int? Port
        {
            // No range is enforced here, so any integer in the file, including negative values, is
            // accepted as given.
            get { return this.port; }
            set { this.port = value; }
        }

        /// <summary>
        /// Gets or sets the ip protocol.
        /// </summary>
        /// <value>The ip protocol.</value>
        [JsonConverter(typeof(StringEnumConverter))]
        [JsonProperty("ipProtocol", Required = Required.Default)]
        public AdlConfigFileDialerIpProtocolTypeEnum? IpProtocol
        {
            get { return this.ipProtocol; }
            set { this.ipProtocol = value; }
        }

        /// <summary>
        /// Gets or sets the emergency number.
        /// </summary>
        /// <value>The emergency number.</value>
        [JsonProperty("emergencyNumber", Required = Required.Default)]
        public string EmergencyNumber
        {
            get { return this.emergencyNumber; }
            set { this.emergencyNumber = value; }
        }

        /// <summary>
        /// Gets or sets the call handling.
        /// </summary>
        /// <value>The call handling.</value>
        [JsonConverter(typeof(StringEnumConverter))]
        [JsonProperty("callHandling", Required = Required.Default)]
        public AdlConfigFileDialerCallHandlingTypeEnum? CallHandling
        {
            get { return this.callHandling; }
            set { this.callHandling = value; }
        }

        /// <summary>
        /// Gets or sets the name of the user.
        /// </summary>
        /// <value>The name of the user.</value>
        [JsonProperty("userName", Required = Required.Default)]
        public string UserName
        {
            get { return this.userName; }
            set { this.userName = value; }
        }

        /// <summary>
        /// Gets or sets the SCAIP on hold mrq delay in seconds.
        /// </summary>
        /// <value>The SCAIP on hold mrq delay in seconds.</value>
        [JsonProperty("scaipOnHoldMRQDelayInSeconds", Required = Required.Default)]
        public int? ScaipOnHoldMrqDelayInSeconds
        {
            // The JSON key spells "MRQ" in capitals while the property uses "Mrq". The
            // JsonProperty name, not the property name, decides what the file must contain.
            get { return this.scaipOnHoldMrqDelayInSeconds; }
            set { this.scaipOnHoldMrqDelayInSeconds = value; }
        }

        /// <summary>
        /// Gets or sets the SCAIP on hold mrq duration in minutes.
        /// </summary>
        /// <value>The SCAIP on hold mrq duration in minutes.</value>
        [JsonProperty("scaipOnHoldMRQDurationInMinutes", Required = Required.Default)]
        public int? ScaipOnHoldMrqDurationInMinutes
        {
            // The unit is minutes, unlike the delay above, which is in seconds. For example, a
            // value of 2 means a duration of 2 minutes.
            get { return this.scaipOnHoldMrqDurationInMinutes; }
            set { this.scaipOnHoldMrqDurationInMinutes = value; }
        }

        /// <summary>
        /// A method executed after deserialization.
        /// </summary>
        /// <param name="context">The streaming context.</param>
        [OnDeserialized]
        internal void OnDeserializedMethod(StreamingContext context)
        {
            // This runs once every property has been populated from the JSON, so the base hook
            // sees the final values, including any constructor defaults that the file did not
            // override.
            this.OnDeserialized();
        }

        /// <summary>
        /// Transformation method to convert the external file destination object to a destination data object.
        /// </summary>
        /// <returns>The destination data object</returns>
        public AdlConfigFileDataDialingDestination ToAdlConfigFileDataDialingDestination()
        {
            // Operation is taken from the base item, while the remaining values are copied as
            // read. Nullable members pass their null through unchanged, so the receiving record
            // must handle unset values itself.
            return new AdlConfigFileDataDialingDestination
            {
                Operation = this.Operation,
                Id = this.Id,
                DestinationType = this.DestinationType,
                CommunicationInterface = this.CommunicationInterface,
                Protocol = this.Protocol,
                ProtocolFlavor = this.ProtocolFlavor,
                AddressType = this.AddressType,
                Address = this.Address,
                Port = this.Port,
                IpProtocol = this.IpProtocol,
                EmergencyNumber = this.EmergencyNumber,
                CallBack = this.CallHandling.HasValue ? this.CallHandling == AdlConfigFileDialerCallHandlingTypeEnum.CallBack : null,
                GprsModeOfOperation = this.CallHandling == AdlConfigFileDialerCallHandlingTypeEnum.GprsModeOfOperation,
                UserName = this.UserName,
                ScaipOnHoldMrqDelayInSeconds = this.ScaipOnHoldMrqDelayInSeconds,
                ScaipOnHoldMrqDurationInMinutes = this.ScaipOnHoldMrqDurationInMinutes
            };
        }
    }
}
