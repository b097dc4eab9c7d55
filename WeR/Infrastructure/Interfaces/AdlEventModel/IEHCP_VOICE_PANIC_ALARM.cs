namespace WeR.Infrastructure.Interfaces.AdlEventModel
{
    /// <summary>
    /// The EHCP_VOICE_PANIC_ALARM_RESULT panel event.
    /// </summary>
    public interface IEHCP_VOICE_PANIC_ALARM : IEHCP_EVENT_MESSAGE
    {
        IVoicePanicAlarm VoicePanicAlarm { get; set; }
    }
}
