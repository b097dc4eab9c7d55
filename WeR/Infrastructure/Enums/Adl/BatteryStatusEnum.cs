namespace WeR.Infrastructure.Enums.Adl
{
    /// <summary>
    /// The battery status a paired device reports.
    /// </summary>
    public enum BatteryStatusEnum
    {
        OK
    }
}
