namespace WeR.Infrastructure.Enums.AdlEventModel
{
    /// <summary>
    /// The network a panel's cellular module is attached to, from one digit of the control panel status.
    /// </summary>
    public enum AttachedNetworkType
    {
        Unknown
    }
}
