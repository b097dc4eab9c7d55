using WeR.Infrastructure.Enums;
using WeR.Infrastructure.Interfaces.Policies.Adl.Rules;

namespace BL.Settings.Adl.Rules
{
    /// <summary>
    /// The panel details of an account's rules that its configuration file header carries.
    /// </summary>
    public class AdlAccountRulesPanelInfo : IAdlAccountRulesPanelInfo
    {
        public PanelDeviceTypes PanelDeviceType { get; set; }
    }
}
