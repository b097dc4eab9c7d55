namespace WeR.Infrastructure.Interfaces.AdlEventModel
{
    /// <summary>
    /// The EHCP_EVENT_PANEL_AC_POWER_FAIL panel event.
    /// </summary>
    public interface IEHCP_EVENT_PANEL_AC_POWER_FAIL : IEHCP_EVENT_MESSAGE
    {
        int timeSincePowerFailInMinutes { get; set; }
    }
}
