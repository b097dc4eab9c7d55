namespace WeR.Infrastructure.Enums.AdlEventModel
{
    /// <summary>
    /// The result of a lock status change, in one hex byte.
    /// </summary>
    public enum ChangeLockStatusResultEnum
    {
        Success
    }
}
