namespace WeR.Infrastructure.Enums
{
    /// <summary>
    /// The status of a presence (PoSA) record.
    /// </summary>
    public enum PoSAStatusType
    {
        None
    }
}
