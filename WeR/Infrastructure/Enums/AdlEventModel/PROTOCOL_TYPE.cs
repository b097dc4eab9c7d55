namespace WeR.Infrastructure.Enums.AdlEventModel
{
    /// <summary>
    /// The protocol letter of a panel message header.
    /// </summary>
    public enum PROTOCOL_TYPE
    {
        Octagon,
        AlertControl,
        Z_Duress,
        Reserved,
        EHCP_ACK,
        EHCP_RETRY
    }
}
