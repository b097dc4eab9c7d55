namespace WeR.Infrastructure.Interfaces.Notification
{
    /// <summary>
    /// What is done with a device's event: notified, suppressed (and postponed), or dropped as not
    /// severe or no longer valid.
    /// </summary>
    public enum AdlNotificationEventStatesEnum
    {
        ShouldSendNotification,
        ShouldSupressAlert,
        SuppressedAndShouldSupressAlert,
        NotSevereEvent,
        NotValidEvent
    }
}
