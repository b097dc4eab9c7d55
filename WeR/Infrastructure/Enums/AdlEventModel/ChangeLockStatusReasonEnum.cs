namespace WeR.Infrastructure.Enums.AdlEventModel
{
    /// <summary>
    /// The reason given with a lock status change, in one hex byte.
    /// </summary>
    public enum ChangeLockStatusReasonEnum
    {
    }
}
