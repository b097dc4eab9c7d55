namespace WeR.Infrastructure.Interfaces.Policies.Adl.Rules
{
    public interface IAdlRulePresence : IAdlRuleBaseWithPeriod, IAdlRuleMaxDetections, IAdlRuleGroupDeviceList
    {
    }
}
