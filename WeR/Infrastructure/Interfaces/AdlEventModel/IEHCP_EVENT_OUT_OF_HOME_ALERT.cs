namespace WeR.Infrastructure.Interfaces.AdlEventModel
{
    /// <summary>
    /// The EHCP_EVENT_OUT_OF_HOME_ALERT panel event.
    /// </summary>
    public interface IEHCP_EVENT_OUT_OF_HOME_ALERT : IEHCP_EVENT_MESSAGE
    {
        int timeSinceMonitoredUserleftHomeMinutes { get; set; }
        /// <summary>
        /// A nullable bool, so it can be left unset as well as true or false.
        /// </summary>
        bool? IsAAOOEventSent { get; set; }
    }
}
