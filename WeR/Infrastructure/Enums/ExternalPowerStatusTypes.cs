namespace WeR.Infrastructure.Enums
{
    /// <summary>
    /// A device's external power state, as the panel packs it above the battery bits of a status digit.
    /// </summary>
    public enum ExternalPowerStatusTypes
    {
        NA,
        Connected
    }
}
