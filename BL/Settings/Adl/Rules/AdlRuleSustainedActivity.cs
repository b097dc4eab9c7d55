/*
 * Holds one sustained-activity rule's settings as a plain mutable object: every interface property
 * reads and writes its own private field, with no validation, events or cross-property logic. Only
 * the rule type is fixed rather than stored. Properties can be set in any order, and no setter
 * changes another property's value.
 */
#nullable enable
using System;
using WeR.Infrastructure.Enums.Adl;
using WeR.Infrastructure.Interfaces.Policies.Adl.Rules;

namespace BL.Settings.Adl.Rules
{
    public class AdlRuleSustainedActivity :
        IAdlRuleSustainedActivity
    {
        #region private fields

        private Guid _systemId;
        private int _id;
        private string _name;
        private bool _enabled;
        private bool _editable;
        /// <summary>
        /// Stores whatever reference is assigned, null included; setting it does not copy the
        /// object.
        /// </summary>
        private IAdlRuleSystemId _periodId;
        private int _durationValue;
        private AdlRuleDurationUnitsEnum _durationUnits;
        private bool _isGroup;
        private int _groupDeviceId;
        private AdlRuleDefinitionTypeEnum _ruleDefinitionType;

        #endregion

        #region IAdlRuleBase implementation

        public Guid SystemId
        {
            get => _systemId;
            set => _systemId = value;
        }

        public int Id
        {
            get => _id;
            set => _id = value;
        }

        /// <summary>
        /// Has no backing field or setter, so this object reports SustainedActivity whatever the
        /// other properties hold.
        /// </summary>
        public AdlRuleTypeEnum LogicalRuleType => AdlRuleTypeEnum.SustainedActivity;

        public string Name
        {
            get => _name;
            set => _name = value;
        }

        public bool Enabled
        {
            get => _enabled;
            set => _enabled = value;
        }

        public bool Editable
        {
            get => _editable;
            set => _editable = value;
        }

        #endregion

        #region IAdlRuleBaseWithPeriod implementation

        public IAdlRuleSystemId PeriodId
        {
            get => _periodId;
            set => _periodId = value;
        }

        #endregion

        #region IAdlRuleDuration implementation

        /// <summary>
        /// Any int is accepted, including zero or negative; nothing here combines this value with
        /// DurationUnits into a time span.
        /// </summary>
        public int DurationValue
        {
            get => _durationValue;
            set => _durationValue = value;
        }

        public AdlRuleDurationUnitsEnum DurationUnits
        {
            get => _durationUnits;
            set => _durationUnits = value;
        }

        #endregion

        #region IAdlRuleGroupDevice implementation

        public bool IsGroup
        {
            get => _isGroup;
            set => _isGroup = value;
        }

        /// <summary>
        /// Kept independently of IsGroup: clearing IsGroup leaves this id unchanged.
        /// </summary>
        public int GroupDeviceId
        {
            get => _groupDeviceId;
            set => _groupDeviceId = value;
        }

        #endregion

        #region IAdlRuleSustainedActivity/IAdlRuleGroupDevice implementation

        /// <summary>
        /// Stored as given; nothing here checks it against IsGroup or GroupDeviceId.
        /// </summary>
        public AdlRuleDefinitionTypeEnum RuleDefinitionType
        {
            get => _ruleDefinitionType;
            set => _ruleDefinitionType = value;
        }

        #endregion
    }
}
