/*
 * Rules and periods are read through get-only lists and changed through the AddOrUpdate and Remove
 * members, with Save as the last step.
 */
using System.Collections.Generic;

namespace WeR.Infrastructure.Interfaces.Policies.Adl.Rules
{
    /// <summary>
    /// One account's rules and periods, edited in memory and saved together.
    /// </summary>
    public interface IAdlAccountRules
    {
        string AccountIdentifier { get; set; }

        int PanelId { get; set; }

        int? ConfigurationSetId { get; set; }

        IAdlAccountRulesPanelInfo PanelInfo { get; set; }

        IList<IAdlRuleBase> Rules { get; }

        IList<IAdlRulePeriod> Periods { get; }

        /// <summary>
        /// The type parameter, bounded by IAdlRuleBase, lets a caller pass a concrete rule type
        /// without casting.
        /// </summary>
        void AddOrUpdate<TRUleType>(TRUleType rule, bool allowNonEditableNewRules) where TRUleType : IAdlRuleBase;

        void AddOrUpdate(IAdlRulePeriod period, bool allowNonEditableNewRules);

        /// <summary>
        /// Rules and periods are removed by IAdlRuleSystemId.
        /// </summary>
        void RemoveRule(IAdlRuleSystemId id);

        void RemovePeriod(IAdlRuleSystemId id);

        void Save();

        List<TRuleType> GetRulesOfType<TRuleType>() where TRuleType : IAdlRuleBase;
    }
}
