namespace WeR.Infrastructure.Interfaces.Notification
{
    /// <summary>
    /// What the notification check decided for an event.
    /// </summary>
    public class AdlNotificationEventCheckResult
    {
        public AdlNotificationEventStatesEnum ResultStatus { get; set; }
    }
}
