/*
 * Holds the settings of one short-stay ADL rule as a plain property bag implementing
 * IAdlRuleShortStay, with every property, including the fixed rule type, marked IncludeInEquality
 * so it takes part in equality comparison.
 */
using System;
using WeR.Infrastructure.Enums.Adl;
using WeR.Infrastructure.Interfaces.Policies.Adl.Rules;
using PostSharp.Patterns.Model;

namespace BL.Settings.Adl.Rules
{
    public class AdlRuleShortStay : IAdlRuleShortStay
    {                                        
        [IncludeInEquality]
        public Guid SystemId { get; set; }
        [IncludeInEquality]
        public int Id { get; set; }
        [IncludeInEquality]
        public AdlRuleTypeEnum LogicalRuleType { get { return AdlRuleTypeEnum.ShortStay; } }
        [IncludeInEquality]
        public string Name { get; set; }
        [IncludeInEquality]
        public bool Enabled { get; set; }
        [IncludeInEquality]
        public bool Editable { get; set; }
        [IncludeInEquality]
        public IAdlRuleSystemId PeriodId { get; set; }
        [IncludeInEquality]
        public int DurationValue { get; set; }
        [IncludeInEquality]
        public AdlRuleDurationUnitsEnum DurationUnits { get; set; }        
        [IncludeInEquality]
        public bool IsGroup { get; set; }
        [IncludeInEquality]
        public int GroupDeviceId { get; set; }
        [IncludeInEquality]
        public AdlRuleDefinitionTypeEnum RuleDefinitionType { get; set; }
    }
}
