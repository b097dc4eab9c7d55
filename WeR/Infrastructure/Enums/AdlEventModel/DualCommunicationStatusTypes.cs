namespace WeR.Infrastructure.Enums.AdlEventModel
{
    /// <summary>
    /// The dual-communication status letter of a panel message header.
    /// </summary>
    public enum DualCommunicationStatusTypes
    {
        Unknown,
        Active,
        Idle,
        NotActive,
        Anomaly,
        ACK,
        NoACK,
        NoDestination,
        ServerEvent
    }
}
