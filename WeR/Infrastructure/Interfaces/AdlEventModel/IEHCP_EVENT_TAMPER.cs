/*
 * Keeps the message text in originalMessage, beside a tamper identification, a radio percentage
 * and a 64-bit sequence number.
 */
namespace WeR.Infrastructure.Interfaces.AdlEventModel
{
    /// <summary>
    /// The EHCP_EVENT_TAMPER panel event.
    /// </summary>
    public interface IEHCP_EVENT_TAMPER : IEHCP_EVENT_MESSAGE
    {
        Int32 tamperIdentification { get; set; }
        Int32 rssRadioPercentage { get; set; }
        Int64 sequence { get; set; }
        String originalMessage { get; set; }
    }
}
