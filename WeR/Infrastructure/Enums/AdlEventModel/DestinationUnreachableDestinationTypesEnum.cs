using System.ComponentModel;

namespace WeR.Infrastructure.Enums.AdlEventModel
{
    /// <summary>
    /// The kind of destination a panel could not reach; each member carries its one-character code as its Description.
    /// The kinds are the interfaces that a configuration file's dialing destinations are reached through
    /// (AdlConfigFileDialerCommunicationInterfaceTypeEnum), with their values as codes.
    /// </summary>
    public enum DestinationUnreachableDestinationTypesEnum
    {
        [Description("1")]
        Pstn = 1,
        [Description("2")]
        Cellular = 2,
        [Description("3")]
        Ethernet = 3
    }
}
