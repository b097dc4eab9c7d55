namespace WeR.Infrastructure.Interfaces.Policies.Adl.Rules
{
    /// <summary>
    /// An ADL presence rule.
    /// </summary>
    public interface IAdlRulePresence : IAdlRuleBaseWithPeriod, IAdlRuleMaxDetections, IAdlRuleGroupDeviceList
    {
    }
}
