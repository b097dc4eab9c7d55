/*
 * Holds the settings of one high-number-of-visits detection rule as plain get/set properties, with
 * only its rule type fixed instead of settable.
 */
namespace BL.Settings.Adl.Rules
{
    using System;
    using WeR.Infrastructure.Enums.Adl;
    using WeR.Infrastructure.Interfaces.Policies.Adl.Rules;

    public class AdlRuleHighNumOfVisits : IAdlRuleHighNumOfVisits
    {
        public Guid SystemId { get; set; }

        public int Id { get; set; }

        /// <summary>
        /// Expression-bodied with no setter, so every instance reports HighNumOfVisits.
        /// </summary>
        public AdlRuleTypeEnum LogicalRuleType => AdlRuleTypeEnum.HighNumOfVisits;

        public string Name { get; set; }

        public bool Enabled { get; set; }

        public bool Editable { get; set; }

        /// <summary>
        /// The period is held as an IAdlRuleSystemId object, not a plain value.
        /// </summary>
        public IAdlRuleSystemId PeriodId { get; set; }

        /// <summary>
        /// Detection threshold: alerts fire on unusually many visits within the period.
        /// </summary>
        public int NumOfDetectionsValue { get; set; }

        public bool IsGroup { get; set; }

        public int GroupDeviceId { get; set; }

        public AdlRuleDefinitionTypeEnum RuleDefinitionType { get; set; }
    }
}
