/*
 * Ties a vendor id to that vendor's collection of policies.
 */
namespace WeR.Infrastructure.Interfaces.Policies.Adl.Rules
{
    public interface IAdlRulesPolicyForVendor
    {
        int VendorId { get; set; }

        IAdlRulesPolicyCollection AdlRulesPolicies { get; set; }
    }
}
