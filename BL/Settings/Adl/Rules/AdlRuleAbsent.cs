using PostSharp.Patterns.Diagnostics;
using PostSharp.Patterns.Threading;
using WeR.Infrastructure.Attributes.Validations;
using WeR.Infrastructure.Interfaces.Policies.Adl.Rules;

namespace BL.Settings.Adl.Rules;

/// <summary>
///     ADL absent rule
/// </summary>
[Log(AttributeExclude = true),
 Synchronized(false, AttributeExclude = true)]
public class AdlRuleAbsent :
	IAdlRuleAbsent
{
	/// <summary>
	///     Rule system id
	/// </summary>
	public Guid SystemId { get; set; }

	/// <summary>
	///     Rule id
	/// </summary>
	public int Id { get; set; } = -1;

	/// <summary>
	/// Fixed to Absent and get-only with no setter, so every instance of this class always reports
	/// the absent rule type; the type is tied to the class rather than to stored data and cannot be
	/// changed after construction, unlike RuleDefinitionType, which callers may overwrite and which
	/// starts as UserDefined until set otherwise.
	/// </summary>
	public WeR.Infrastructure.Enums.Adl.AdlRuleTypeEnum LogicalRuleType { get; } =
		WeR.Infrastructure.Enums.Adl.AdlRuleTypeEnum.Absent;

	/// <summary>
	///     Rule name
	/// </summary>
	[Required(ErrorMessage = "Required")]
	public string Name { get; set; } = "";

	/// <summary>
	///     True if enabled
	/// </summary>
	public bool Enabled { get; set; }

	/// <summary>
	///     True if editable
	/// </summary>
	public bool Editable { get; set; }

	/// <summary>
	///     Rule Period id
	/// </summary>
	[Required(ErrorMessage = "Required")]
	public IAdlRuleSystemId PeriodId { get; set; }

	/// <summary>
	///     Num of detections
	/// </summary>
	public int NumOfDetectionsValue { get; set; }

	/// <summary>
	///     Is group rule
	/// </summary>
	public bool IsGroup { get; set; }

	/// <summary>
	///     Group device id
	/// </summary>
	public int GroupDeviceId { get; set; }

	/// <summary>
	/// Rule definition type
	/// </summary>
	public WeR.Infrastructure.Enums.Adl.AdlRuleDefinitionTypeEnum RuleDefinitionType { get; set; } =
		WeR.Infrastructure.Enums.Adl.AdlRuleDefinitionTypeEnum.UserDefined;
}
