/*
 * Adds a radio level and a FallDetectedScenarios value. Attributes are kept through
 * IEHCP_Event_AttributeKeeper.
 */
using WeR.Infrastructure.Enums.AdlEventModel;

namespace WeR.Infrastructure.Interfaces.AdlEventModel
{
    /// <summary>
    /// The EHCP_EVENT_FALL_DETECTED panel event.
    /// </summary>
    public interface IEHCP_EVENT_FALL_DETECTED : IEHCP_EVENT_MESSAGE, IEHCP_Event_AttributeKeeper
    {
        int RssiLevel { get; set; }
        FallDetectedScenarios Scenario { get; set; }
    }
}
