using WeR.Infrastructure.Enums;

namespace WeR.Infrastructure.Interfaces.Policies.Adl.Rules
{
    /// <summary>
    /// The panel details a configuration file header carries.
    /// </summary>
    public interface IAdlAccountRulesPanelInfo
    {
        PanelDeviceTypes PanelDeviceType { get; set; }
    }
}
