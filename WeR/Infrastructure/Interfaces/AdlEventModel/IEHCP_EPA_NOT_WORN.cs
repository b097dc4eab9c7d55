namespace WeR.Infrastructure.Interfaces.AdlEventModel
{
    /// <summary>
    /// The EHCP_EPA_NOT_WORN_RESULT panel event.
    /// </summary>
    public interface IEHCP_EPA_NOT_WORN : IEHCP_EVENT_MESSAGE
    {
    }
}
