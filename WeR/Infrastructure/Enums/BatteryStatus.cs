namespace WeR.Infrastructure.Enums
{
    /// <summary>
    /// A device's battery state, as the panel packs it into the low two bits of a status digit.
    /// </summary>
    public enum BatteryStatus
    {
        Normal = 0,
        Low = 1,
        NA = 2
    }
}
