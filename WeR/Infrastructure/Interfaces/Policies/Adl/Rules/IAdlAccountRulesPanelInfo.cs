namespace WeR.Infrastructure.Interfaces.Policies.Adl.Rules
{
    /// <summary>
    /// The panel details a configuration file header carries.
    /// </summary>
    public interface IAdlAccountRulesPanelInfo
    {
    }
}
