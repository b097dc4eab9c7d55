namespace WeR.Infrastructure.Enums.AdlEventModel
{
    /// <summary>
    /// Whether a door lock is locked.
    /// </summary>
    public enum DoorLockState
    {
        Locked,
        Unlocked
    }
}
