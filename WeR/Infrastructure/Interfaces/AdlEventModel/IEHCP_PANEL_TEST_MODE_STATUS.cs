namespace WeR.Infrastructure.Interfaces.AdlEventModel
{
    /// <summary>
    /// The EHCP_PANEL_TEST_MODE_STATUS_RESULT panel event.
    /// </summary>
    public interface IEHCP_PANEL_TEST_MODE_STATUS : IEHCP_EVENT_MESSAGE
    {
        IPanelTestStatusLog PanelStatus { get; set; }
    }
}
