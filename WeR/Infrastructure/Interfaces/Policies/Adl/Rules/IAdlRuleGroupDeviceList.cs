/*
 * The list form of IAdlRuleGroupDevice: a single IsGroup flag covers every id in the array.
 */
namespace WeR.Infrastructure.Interfaces.Policies.Adl.Rules
{
    public interface IAdlRuleGroupDeviceList
    {
        bool IsGroup { get; set; }

        int[] GroupDeviceList { get; set; }
    }
}
