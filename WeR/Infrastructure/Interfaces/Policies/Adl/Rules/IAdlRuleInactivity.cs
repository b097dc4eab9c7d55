/*
 * A period and a duration, with no device or group target.
 */
namespace WeR.Infrastructure.Interfaces.Policies.Adl.Rules
{
    public interface IAdlRuleInactivity : IAdlRuleBaseWithPeriod, IAdlRuleDuration
    {
    }
}
