/*
 * Plain settable data holder for one inactivity rule, with no validation or behaviour.
 */
using System;
using WeR.Infrastructure.Enums.Adl;
using WeR.Infrastructure.Interfaces.Policies.Adl.Rules;

namespace BL.Settings.Adl.Rules
{
    public class AdlRuleInactivity : IAdlRuleInactivity
    {
        public Guid SystemId { get; set; }
        public int Id { get; set; }
        /// <summary>
        /// Read-only and fixed, so every instance reports the inactivity type.
        /// </summary>
        public AdlRuleTypeEnum LogicalRuleType { get { return AdlRuleTypeEnum.Inactivity; } }
        public string Name { get; set; }
        public bool Enabled { get; set; }
        public bool Editable { get; set; }
        public IAdlRuleSystemId PeriodId { get; set; }
        /// <summary>
        /// Meaningful only with DurationUnits; no range is checked here.
        /// </summary>
        public int DurationValue { get; set; }
        public AdlRuleDurationUnitsEnum DurationUnits { get; set; }
        public AdlRuleDefinitionTypeEnum RuleDefinitionType { get; set; }
    }
}
