/*
 * The only rule here that has no period; it carries a delay instead.
 */
namespace WeR.Infrastructure.Interfaces.Policies.Adl.Rules
{
    public interface IAdlRuleOutOfHome : IAdlRuleBase, IAdlRuleDelay
    {
    }
}
