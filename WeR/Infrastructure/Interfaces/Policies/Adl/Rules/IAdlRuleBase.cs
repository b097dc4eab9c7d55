/*
 * The members every rule shares: two identities, a name, the Enabled and Editable flags, and the
 * rule's type and definition type.
 */
using WeR.Infrastructure.Enums.Adl;

namespace WeR.Infrastructure.Interfaces.Policies.Adl.Rules
{
    public interface IAdlRuleBase : IAdlRuleSystemId
    {
        int Id { get; set; }

        /// <summary>
        /// This is the only member here without a setter.
        /// </summary>
        AdlRuleTypeEnum LogicalRuleType { get; }

        string Name { get; set; }

        bool Enabled { get; set; }

        bool Editable { get; set; }

        AdlRuleDefinitionTypeEnum RuleDefinitionType { get; set; }
    }
}
