/*
 * Holds the settings of one out-of-home Adl rule as plain get/set properties and implements
 * IAdlRuleOutOfHome.
 */
using System;
using WeR.Infrastructure.Enums.Adl;
using WeR.Infrastructure.Interfaces.Policies.Adl.Rules;

namespace BL.Settings.Adl.Rules
{
    public class AdlRuleOutOfHome : IAdlRuleOutOfHome
    {
        public Guid SystemId { get; set; }
        public int Id { get; set; }
        /// <summary>
        /// This property has no setter and always returns OutOfHome, so the rule type stays fixed
        /// whatever values are assigned to the other properties.
        /// </summary>
        public AdlRuleTypeEnum LogicalRuleType { get { return AdlRuleTypeEnum.OutOfHome; } }
        public string Name { get; set; }
        public bool Enabled { get; set; }
        public bool Editable { get; set; }
        public int DelayValue { get; set;}
        public AdlRuleDurationUnitsEnum DelayUnits { get; set; }
        public AdlRuleDefinitionTypeEnum RuleDefinitionType { get; set;}
    }
}
