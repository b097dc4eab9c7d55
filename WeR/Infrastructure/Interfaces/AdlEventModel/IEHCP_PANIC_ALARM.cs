/*
 * Panel panic alarm carrying an rssRadioPercentage and a PanicType, which turns its fields and
 * extra attributes into alert attributes.
 */
using LORRITOR.Bumblebee.Common.Types;

namespace WeR.Infrastructure.Interfaces.AdlEventModel
{
    /// <summary>
    /// The EHCP_EVENT_PANIC_ALARM panel event.
    /// </summary>
    public interface IEHCP_PANIC_ALARM : IEHCP_EVENT_MESSAGE, IEHCP_Event_AttributeKeeper
    {
        int rssRadioPercentage { get; set; }
        PanicType alertPanicType { get; set; }
    }
}
