/*
 * A rule that refers to its period through a SystemId holder, which IAdlRulePeriod also
 * implements.
 */
namespace WeR.Infrastructure.Interfaces.Policies.Adl.Rules
{
    public interface IAdlRuleBaseWithPeriod : IAdlRuleBase
    {
        IAdlRuleSystemId PeriodId { get; set; }
    }
}
