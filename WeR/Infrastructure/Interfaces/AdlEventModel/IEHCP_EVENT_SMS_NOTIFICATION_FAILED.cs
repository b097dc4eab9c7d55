namespace WeR.Infrastructure.Interfaces.AdlEventModel
{
    /// <summary>
    /// The EHCP_EVENT_SMS_NOTIFICATION_FAILED panel event.
    /// </summary>
    public interface IEHCP_EVENT_SMS_NOTIFICATION_FAILED : IEHCP_EVENT_NOTIFICATION_FAILED
    {
    }
}
