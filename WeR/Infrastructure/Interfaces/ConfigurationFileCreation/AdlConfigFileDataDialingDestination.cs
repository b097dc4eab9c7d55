/*
 * A dialer destination as a configuration file holds it, which dialing plan entries refer to by
 * Id. Each optional setting is nullable and stays null when it is not set.
 */
using WeR.Infrastructure.Entites.ConfigFileGeneration;

namespace WeR.Infrastructure.Interfaces.ConfigurationFileCreation
{
    /// <summary>
    /// A destination the panel's dialer calls or reports to. Unset values stay null.
    /// </summary>
    public class AdlConfigFileDataDialingDestination
    {
        public AdlConfigFileEntityOperationsEnum Operation { get; set; }

        /// <summary>
        /// This is the value that AdlConfigFileDataDialingPlanDialSequence.Sequence and
        /// AdlConfigFileDataDialingPlanSingleDial.Destination hold.
        /// </summary>
        public int Id { get; set; }

        public AdlConfigFileDialerDestinationTypeEnum? DestinationType { get; set; }

        public AdlConfigFileDialerCommunicationInterfaceTypeEnum? CommunicationInterface { get; set; }

        public AdlConfigFileDialerProtocolTypeEnum? Protocol { get; set; }

        public AdlConfigFileDialerProtocolFlavorTypeEnum? ProtocolFlavor { get; set; }

        public AdlConfigFileDialerAddressTypeEnum? AddressType { get; set; }

        /// <summary>
        /// Read according to AddressType, which distinguishes a phone number, an IP address and a
        /// host name.
        /// </summary>
        public string Address { get; set; }

        public int? Port { get; set; }

        public AdlConfigFileDialerIpProtocolTypeEnum? IpProtocol { get; set; }

        public string EmergencyNumber { get; set; }

        /// <summary>
        /// CallBack and GprsModeOfOperation share their names with the members of
        /// AdlConfigFileDialerCallHandlingTypeEnum.
        /// </summary>
        public bool? CallBack { get; set; }

        public bool? GprsModeOfOperation { get; set; }

        public string UserName { get; set; }

        /// <summary>
        /// The delay is counted in seconds, while the duration below is counted in minutes.
        /// </summary>
        public int? ScaipOnHoldMrqDelayInSeconds { get; set; }

        public int? ScaipOnHoldMrqDurationInMinutes { get; set; }
    }
}
