/*
 * Holds the settings of one long-stay rule as a plain mutable object, with each property reading
 * and writing its own private field and no checks or cross-field logic. The rule type is fixed
 * rather than stored, so only the remaining values vary between instances.
 */
using System;

using WeR.Infrastructure;
using WeR.Infrastructure.Enums;
using WeR.Infrastructure.Enums.Adl;
using WeR.Infrastructure.Interfaces.Policies.Adl.Rules;
using Newtonsoft.Json;

namespace BL.Settings.Adl.Rules
{
    public class AdlRuleLongStay : IAdlRuleLongStay
    {   
        private Guid _systemId;
        private int _id;
        private string _name;
        private bool _enabled;
        private bool _editable;
        private IAdlRuleSystemId _periodId;
        private int _durationValue;
        private AdlRuleDurationUnitsEnum _durationUnits;
        private bool _isGroup;
        private int _groupDeviceId;
        private AdlRuleDefinitionTypeEnum _ruleDefinitionType;
    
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
        /// Has no setter and returns LongStay whatever the other fields hold, so every instance
        /// reports this type.
        /// </summary>
        public AdlRuleTypeEnum LogicalRuleType
        {
            get => AdlRuleTypeEnum.LongStay;
        }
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
        /// <summary>
        /// The setter stores the reference it is given, null included, so later changes to that
        /// object show through here.
        /// </summary>
        public IAdlRuleSystemId PeriodId
        {
            get => _periodId;
            set => _periodId = value;
        }
        /// <summary>
        /// Stored as given with no range check, so zero or negative values are kept; DurationUnits
        /// says how to read it.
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
        public bool IsGroup
        {
            get => _isGroup;
            set => _isGroup = value;
        }
        /// <summary>
        /// Kept apart from IsGroup; setting either one leaves the other unchanged.
        /// </summary>
        public int GroupDeviceId
        {
            get => _groupDeviceId;
            set => _groupDeviceId = value;
        }
        public AdlRuleDefinitionTypeEnum RuleDefinitionType
        {
            get => _ruleDefinitionType;
            set => _ruleDefinitionType = value;
        }
    }
}
