/*
 * One target id, plus a flag that says whether the id names a group.
 */
namespace WeR.Infrastructure.Interfaces.Policies.Adl.Rules
{
    public interface IAdlRuleGroupDevice
    {
        bool IsGroup { get; set; }

        int GroupDeviceId { get; set; }
    }
}
