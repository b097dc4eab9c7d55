/*
 * Holds the settings of one ADL rule of the unexpected entry/exit kind as a plain data object.
 * Each public property reads and writes its own private field directly, with no checks and no side
 * effects. Fields carry a JSON serialization attribute and properties a separate serialization
 * attribute, while the rule type is fixed and has no backing field.
 */
using System;
using WeR.Infrastructure.Aspects;
using WeR.Infrastructure.Enums.Adl;
using WeR.Infrastructure.Interfaces.Policies.Adl.Rules;

namespace BL.Settings.Adl.Rules
{
	public  class AdlRuleUnexpectedEntryExit : IAdlRuleUnexpectedEntryExit
	{
		//*******
		/// <summary>
		/// UniqueGuid
		/// </summary>
		[JsonPropertySerialization]
		private Guid uid;
		/// <summary>
		/// SystemId exposes the Guid field uid, whereas Id below exposes the int field sysid, so
		/// the two identifiers are independent values.
		/// </summary>
		[PropertySerializationWithAspects]
		public Guid SystemId { get => uid; set => uid = value; }

		//*******
		/// <summary>
		/// SystemId
		/// </summary>
		[JsonPropertySerialization]
		private int sysid;
		/// <summary>
		/// A default instance has Id 0 and an empty Guid until a caller assigns them.
		/// </summary>
		[PropertySerializationWithAspects]
		public int Id { get => sysid; set => sysid = value; }

		//*******
		/// <summary>
		/// LogicalType
		/// </summary>
		[PropertySerializationWithAspects]
		public AdlRuleTypeEnum LogicalRuleType => AdlRuleTypeEnum.UnexpectedEntryExit;

		//*******
		/// <summary>
		/// Name
		/// </summary>
		[JsonPropertySerialization]
		private string name;
		/// <summary>
		/// Null or empty names are stored as given.
		/// </summary>
		[PropertySerializationWithAspects]
		public string Name { get => name; set => name = value; }

		//*******
		/// <summary>
		/// Enabled
		/// </summary>
		[JsonPropertySerialization]
		private bool enabled;
		[PropertySerializationWithAspects]
		public bool Enabled { get => enabled; set => enabled = value; }

		//*******
		/// <summary>
		/// Editable
		/// </summary>
		[JsonPropertySerialization]
		private bool editable;
		[PropertySerializationWithAspects]
		public bool Editable { get => editable; set => editable = value; }

		//*******
		/// <summary>
		/// PeriodId
		/// </summary>
		[JsonPropertySerialization]
		private IAdlRuleSystemId period;
		/// <summary>
		/// The setter keeps the object passed in rather than a copy, and null is accepted.
		/// </summary>
		[PropertySerializationWithAspects]
		public IAdlRuleSystemId PeriodId { get => period; set => period = value; }

		//*******
		/// <summary>
		/// WeekDayId
		/// </summary>
		[JsonPropertySerialization]
		private AdlRuleDayOfWeekEnum weekday;
		[PropertySerializationWithAspects]
		public AdlRuleDayOfWeekEnum DaysOfWeek { get => weekday; set => weekday = value; }

		//*******
		/// <summary>
		/// DurationValue
		/// </summary>
		[JsonPropertySerialization]
		private int durationValue;
		/// <summary>
		/// The value is stored as a raw int with no range check, so zero or negative amounts are
		/// kept unchanged alongside DurationUnits.
		/// </summary>
		[PropertySerializationWithAspects]
		public int DurationValue { get => durationValue; set => durationValue = value; }

		//*******
		/// <summary>
		/// DurationTypeId
		/// </summary>
		[JsonPropertySerialization]
		private AdlRuleDurationUnitsEnum durationType;
		[PropertySerializationWithAspects]
		public AdlRuleDurationUnitsEnum DurationUnits { get => durationType; set => durationType = value; }

		//*******
		/// <summary>
		/// GroupDevice
		/// </summary>
		[JsonPropertySerialization]
		private bool groupDevice;
		/// <summary>
		/// IsGroup and GroupDeviceId are set separately; changing one never updates the other.
		/// </summary>
		[PropertySerializationWithAspects]
		public bool IsGroup { get => groupDevice; set => groupDevice = value; }

		//*******
		/// <summary>
		/// GroupDeviceId
		/// </summary>
		[JsonPropertySerialization]
		private int groupDeviceId;
		[PropertySerializationWithAspects]
		public int GroupDeviceId { get => groupDeviceId; set => groupDeviceId = value; }

		//*******
		/// <summary>
		/// RuleDefinitionType
		/// </summary>
		[JsonPropertySerialization]
		private AdlRuleDefinitionTypeEnum adlRuleDefinitionType;
		/// <summary>
		/// This value is stored freely, unlike LogicalRuleType, which has no setter.
		/// </summary>
		[PropertySerializationWithAspects]
		public AdlRuleDefinitionTypeEnum RuleDefinitionType { get => adlRuleDefinitionType; set => adlRuleDefinitionType = value; }
	}
}
