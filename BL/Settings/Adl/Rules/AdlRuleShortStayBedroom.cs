/*
 * Holds the settings of one rule as a plain data object implementing IAdlRuleShortStayBedroom.
 * Each property reads or writes its own private field with no validation, except LogicalRuleType,
 * which always reports a fixed rule type.
 */
using System;
using WeR.Infrastructure.Enums.Adl;
using WeR.Infrastructure.Interfaces.Policies.Adl.Rules;

namespace BL.Settings.Adl.Rules
{
    public class AdlRuleShortStayBedroom : IAdlRuleShortStayBedroom
    {
        private Guid     systemId;
        private Int32    id;
        private String   name;
        private Boolean  enabled;
        private Boolean  editable;
        private IAdlRuleSystemId periodId;
        private Int32    durationValue;
        private AdlRuleDurationUnitsEnum durationUnits;
        private Boolean  isGroup;
        private Int32    groupDeviceId;
        private AdlRuleDefinitionTypeEnum ruleDefinitionType;

        public Guid   SystemId { get { return systemId; } set { systemId = value; } }
        public Int32  Id       { get { return id; } set { id = value; } }

        /// <summary>
        /// This property has no backing field or setter, so it returns
        /// ShortStayBedroomBlockadeLogic whatever the other fields hold.
        /// </summary>
        public AdlRuleTypeEnum LogicalRuleType { get { return AdlRuleTypeEnum.ShortStayBedroomBlockadeLogic; } }
        public String Name  { get { return name; } set { name = value; } }
        public Boolean Enabled  { get { return enabled; } set { enabled = value; } }
        public Boolean Editable { get { return editable; } set { editable = value; } }

        /// <summary>
        /// Stores and returns the given reference, which is null until assigned.
        /// </summary>
        public IAdlRuleSystemId PeriodId  { get { return periodId; } set { periodId = value; } }
        /// <summary>
        /// No range check is made, so zero or negative values are kept as given.
        /// </summary>
        public Int32 DurationValue  { get { return durationValue; } set { durationValue = value; } }
        public AdlRuleDurationUnitsEnum DurationUnits  { get { return durationUnits; } set { durationUnits = value; } }

        public Boolean IsGroup { get { return isGroup; } set { isGroup = value; } }

        /// <summary>
        /// Setting this does not read or change IsGroup; the class does not keep the two
        /// consistent.
        /// </summary>
        public Int32 GroupDeviceId { get { return groupDeviceId; } set { groupDeviceId = value; } }

        public AdlRuleDefinitionTypeEnum RuleDefinitionType { get { return ruleDefinitionType; } set { ruleDefinitionType = value; } }
    }
}
