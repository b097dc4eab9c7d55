/*
 * Pairs a vendor id with a collection of rules policies. The constructor resolves the collection
 * from the IoC container, so AdlRulesPolicies is set before any caller assigns it.
 */
using PostSharp.Patterns.Diagnostics;

namespace BL.Settings.Adl.Rules;

[Log(AttributeExclude = true)]
public class AdlRulesPolicyForVendor :
    WeR.Infrastructure.Interfaces.Policies.Adl.Rules.IAdlRulesPolicyForVendor
{
    /// <summary>
    /// Stays 0 until a caller sets VendorId.
    /// </summary>
    private int _vendorId;
    private WeR.Infrastructure.Interfaces.Policies.Adl.Rules.IAdlRulesPolicyCollection _adlRulesPolicies;

    public AdlRulesPolicyForVendor()
    {
        AdlRulesPolicies = WeR.Infrastructure.Infrastructure.Ioc.IocManager.Instance.Resolve<WeR.Infrastructure.Interfaces.Policies.Adl.Rules.IAdlRulesPolicyCollection>();
    }
    public int VendorId
    {
        get => _vendorId;
        set => _vendorId = value;
    }
    public WeR.Infrastructure.Interfaces.Policies.Adl.Rules.IAdlRulesPolicyCollection AdlRulesPolicies
    {
        get => _adlRulesPolicies;
        set => _adlRulesPolicies = value;
    }
}
