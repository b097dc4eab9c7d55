namespace WeR.Infrastructure.Enums
{
    /// <summary>
    /// The status of a user's notification; it is stored under its name.
    /// </summary>
    public enum UserNotificationStatusTypes
    {
    }
}
