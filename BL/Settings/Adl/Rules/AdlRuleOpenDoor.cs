/*
 * Holds the settings of one open-door rule as a mutable data object. Each property reads and
 * writes its own private field with no checks or conversion, so values stay exactly as set. The
 * rule type is fixed to OpenDoor whatever the other fields hold.
 */
using System;
using WeR.Infrastructure.Enums.Adl;
using WeR.Infrastructure.Interfaces.Policies.Adl.Rules;

namespace BL.Settings.Adl.Rules
{
    public class AdlRuleOpenDoor : IAdlRuleOpenDoor
    {
        private Guid __systemId;
        private int __id;
        private string __name;
        private bool __enabled;
        private bool __editable;
        private IAdlRuleSystemId __periodId;
        private int __durationValue;
        private AdlRuleDurationUnitsEnum __durationUnits;
        private bool __isGroup;
        private int __groupDeviceId;
        private AdlRuleDefinitionTypeEnum __ruleDefinitionType;
        public Guid SystemId { get => __systemId; set => __systemId = value; }
        public int Id { get => __id; set => __id = value; }
        /// <summary>
        /// This value is computed rather than stored, so it cannot be set and every instance
        /// reports OpenDoor.
        /// </summary>
        public AdlRuleTypeEnum LogicalRuleType => AdlRuleTypeEnum.OpenDoor;

        public string Name { get => __name; set => __name = value; }
        public bool Enabled { get => __enabled; set => __enabled = value; }
        public bool Editable { get => __editable; set => __editable = value; }
        /// <summary>
        /// The period object is kept as given, and null is accepted.
        /// </summary>
        public IAdlRuleSystemId PeriodId { get => __periodId; set => __periodId = value; }
        /// <summary>
        /// No range is enforced, so zero or negative values pass through unchanged.
        /// </summary>
        public int DurationValue { get => __durationValue; set => __durationValue = value; }
        public AdlRuleDurationUnitsEnum DurationUnits { get => __durationUnits; set => __durationUnits = value; }
        public bool IsGroup { get => __isGroup; set => __isGroup = value; }
        /// <summary>
        /// This value is stored independently of IsGroup, and nothing here clears it when IsGroup
        /// is false.
        /// </summary>
        public int GroupDeviceId { get => __groupDeviceId; set => __groupDeviceId = value; }
        public AdlRuleDefinitionTypeEnum RuleDefinitionType { get => __ruleDefinitionType; set => __ruleDefinitionType = value; }
    }
}
