#pragma warning disable 1591

using System;
using WeR.Infrastructure.Enums.Adl;
using WeR.Infrastructure.Interfaces.Policies.Adl.Rules;

namespace BL.Settings.Adl.Rules;

public class AdlRuleWandering : IAdlRuleWandering, IAdlRuleBaseWithPeriod, IAdlRuleBase, IAdlRuleSystemId, IAdlRuleWeekdays, IAdlRuleDuration
{
    public AdlRuleWandering() { }

    public Guid SystemId { get; set; }
    public int Id { get; set; }
    /// <summary>
    /// Read-only and fixed to Reported for every instance, unlike RuleDefinitionType, which callers
    /// set.
    /// </summary>
    public AdlRuleTypeEnum LogicalRuleType => AdlRuleTypeEnum.Reported;
    public string Name { get; set; }
    public bool Enabled { get; set; }
    public bool Editable { get; set; }
    /// <summary>
    /// Refers to the period through an IAdlRuleSystemId object rather than a plain id, and stays
    /// null until assigned.
    /// </summary>
    public IAdlRuleSystemId PeriodId { get; set; }
    public AdlRuleDayOfWeekEnum DaysOfWeek { get; set; }
    public int DurationValue { get; set; }
    public AdlRuleDurationUnitsEnum DurationUnits { get; set; }
    public AdlRuleDefinitionTypeEnum RuleDefinitionType { get; set; }
}
