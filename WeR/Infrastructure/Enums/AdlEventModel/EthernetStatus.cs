namespace WeR.Infrastructure.Enums.AdlEventModel
{
    /// <summary>
    /// The state of a panel's Ethernet link, from one hex digit of the control panel status.
    /// </summary>
    public enum EthernetStatus
    {
        Unknown
    }
}
