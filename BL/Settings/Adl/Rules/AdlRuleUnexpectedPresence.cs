using System;
using WeR.Infrastructure.Enums.Adl;
using WeR.Infrastructure.Interfaces.Policies.Adl.Rules;

namespace BL.Settings.Adl.Rules;

/// <summary>
///     The data logical class for an ADL rule for controlling unexpected presence.
/// </summary>
public class AdlRuleUnexpectedPresence : IAdlRuleUnexpectedPresence
{
    /// <summary>
    ///     Gets or sets the rule identifier in the System.
    /// </summary>
    public Guid SystemId { get; set; }

    /// <summary>
    ///     Gets or sets the rule identifier in the DB.
    /// </summary>
    public int Id { get; set; }

    /// <summary>
    ///     Gets the logical type of the rule.
    /// </summary>
    public AdlRuleTypeEnum LogicalRuleType => AdlRuleTypeEnum.UnexpectedPresence;

    /// <summary>
    ///     Gets or sets the rule definition's name.
    /// </summary>
    public string? Name { get; set; }

    /// <summary>
    ///     Gets or sets a value indicating whether the rule is enabled.
    /// </summary>
    public bool Enabled { get; set; }

    /// <summary>
    ///     Gets or sets a value indicating whether the rule can be edited.
    /// </summary>
    public bool Editable { get; set; }

    /// <summary>
    ///     Gets or sets the rule period.
    /// </summary>
    public IAdlRuleSystemId PeriodId { get; set; } = null!;

    /// <summary>
    ///     Gets or sets the definition of "Number of detections".
    /// </summary>
    public int NumOfDetectionsValue { get; set; }

    /// <summary>
    ///     Gets or sets a value indicating whether the device is part of a group.
    /// </summary>
    public bool IsGroup { get; set; }

    /// <summary>
    ///     Gets or sets the group device identifier, in case the device is a part of a group.
    /// </summary>
    public int GroupDeviceId { get; set; }
    
    /// <summary>
    /// Gets or sets the rule definition type.
    /// </summary>
    public AdlRuleDefinitionTypeEnum RuleDefinitionType { get; set; }
}
