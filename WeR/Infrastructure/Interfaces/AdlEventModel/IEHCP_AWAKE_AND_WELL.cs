/*
 * The presence rule and its period are carried as policy rule types, not as raw values.
 */
using WeR.Infrastructure.Interfaces.Policies.Adl.Rules;

namespace WeR.Infrastructure.Interfaces.AdlEventModel
{
    /// <summary>
    /// The EHCP_AWAKE_AND_WELL panel event.
    /// </summary>
    public interface IEHCP_AWAKE_AND_WELL : IEHCP_EVENT_MESSAGE
    {
        IAdlRulePresence Rule { get; set; }
        IAdlRulePeriod Period { get; set; }
    }
}
