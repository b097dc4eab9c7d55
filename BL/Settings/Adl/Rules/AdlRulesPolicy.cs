/*
 * Holds a service package code together with global and per-rule limitation objects, and can copy
 * itself. The public constructor fills both limitation properties from the IoC container. Clone
 * goes through a private constructor that runs the public one first and then replaces both
 * limitations with clones of the source's.
 */
using PostSharp.Patterns.Diagnostics;

namespace BL.Settings.Adl.Rules;

/// <summary>
/// Excludes this class from the PostSharp logging aspect.
/// </summary>
[Log(AttributeExclude = true)]
public class AdlRulesPolicy : WeR.Infrastructure.Interfaces.Policies.Adl.Rules.IAdlRulesPolicy
{
    private string _servicePackageCode;
    private WeR.Infrastructure.Interfaces.Policies.Adl.Rules.IAdlRulesPolicyItemGlobalLimitations _global;
    private WeR.Infrastructure.Interfaces.Policies.Adl.Rules.IAdlRulesPolicyRulesLimitations _rules;
    public AdlRulesPolicy()
    {
        Rules = WeR.Infrastructure.Infrastructure.Ioc.IocManager.Instance.Resolve<WeR.Infrastructure.Interfaces.Policies.Adl.Rules.IAdlRulesPolicyRulesLimitations>();
        Global = WeR.Infrastructure.Infrastructure.Ioc.IocManager.Instance.Resolve<WeR.Infrastructure.Interfaces.Policies.Adl.Rules.IAdlRulesPolicyItemGlobalLimitations>();
    }
    /// <summary>
    /// The chained this() resolves instances that are overwritten at once; the source policy's
    /// Global and Rules must be non-null, or the Clone calls throw.
    /// </summary>
    private AdlRulesPolicy(WeR.Infrastructure.Interfaces.Policies.Adl.Rules.IAdlRulesPolicy policy):this()
    {
        ServicePackageCode = policy.ServicePackageCode;
        Global = policy.Global.Clone();
        Rules = policy.Rules.Clone();
    }
    public string ServicePackageCode
    {
        get => _servicePackageCode;
        set => _servicePackageCode = value;
    }
    public WeR.Infrastructure.Interfaces.Policies.Adl.Rules.IAdlRulesPolicyItemGlobalLimitations Global
    {
        get => _global;
        set => _global= value;
    }
    public WeR.Infrastructure.Interfaces.Policies.Adl.Rules.IAdlRulesPolicyRulesLimitations Rules
    {
        get => _rules;
        set => _rules = value;
    }
    public WeR.Infrastructure.Interfaces.Policies.Adl.Rules.IAdlRulesPolicy Clone()
    {
        // The copy holds whatever the Global and Rules Clone methods return, not the source's own
        // references.
        return new AdlRulesPolicy(this);
    }
}
