namespace WeR.Infrastructure.Enums.AdlEventModel
{
    /// <summary>
    /// The kind of a missed reminder, in one digit.
    /// </summary>
    public enum MissedReminderTypes
    {
    }
}
