namespace WeR.Infrastructure.Interfaces.Notification
{
    /// <summary>
    /// The settings of event notification.
    /// </summary>
    public interface INotificationEventParameters
    {
        /// <summary> In seconds: how long a suppressed event is postponed. </summary>
        int DefaultInterval { get; }
    }
}
