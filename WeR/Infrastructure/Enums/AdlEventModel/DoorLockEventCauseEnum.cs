namespace WeR.Infrastructure.Enums.AdlEventModel
{
    /// <summary>
    /// What caused a door lock status change, in two decimal digits.
    /// </summary>
    public enum DoorLockEventCauseEnum
    {
    }
}
