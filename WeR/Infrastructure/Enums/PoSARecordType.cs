namespace WeR.Infrastructure.Enums
{
    /// <summary>
    /// The kind of a presence (PoSA) record, from the two high bits of its flags byte.
    /// </summary>
    public enum PoSARecordType
    {
        Start
    }
}
