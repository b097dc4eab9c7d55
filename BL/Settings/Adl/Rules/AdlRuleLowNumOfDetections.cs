/*
 * Holds the settings of one rule as a plain data object: each property reads and writes its own
 * backing field with no validation, and only the rule type is fixed by the class itself.
 */
using System;
using WeR.Infrastructure.Enums.Adl;
using WeR.Infrastructure.Interfaces.Policies.Adl.Rules;

namespace BL.Settings.Adl.Rules
{
    public class AdlRuleLowNumOfDetections : IAdlRuleLowNumOfDetections
    {
        private Guid _SystemId;
        private Int32 _Id;
        private String _Name;
        private Boolean _Enabled;
        private Boolean _Editable;
        /// <summary>
        /// An interface reference that stays null until assigned; the setter stores whatever
        /// reference it is given.
        /// </summary>
        private IAdlRuleSystemId _PeriodId;
        private Boolean _IsGroup;
        private Int32 _GroupDeviceId;
        private Int32 _NumOfDetectionsValue;
        private AdlRuleDefinitionTypeEnum _RuleDefinitionType;

        public Guid SystemId { get => _SystemId; set => _SystemId = value; }
        public int Id { get => _Id; set => _Id = value; }
        /// <summary>
        /// Has no setter and no backing field, so every instance reports LowNumOfDetectionsType
        /// whatever its other values are.
        /// </summary>
        public AdlRuleTypeEnum LogicalRuleType => AdlRuleTypeEnum.LowNumOfDetectionsType;
        public string Name { get => _Name; set => _Name = value; }
        public bool Enabled { get => _Enabled; set => _Enabled = value; }
        public bool Editable { get => _Editable; set => _Editable = value; }
        public IAdlRuleSystemId PeriodId { get => _PeriodId; set => _PeriodId = value; }
        public bool IsGroup { get => _IsGroup; set => _IsGroup = value; }
        public int GroupDeviceId { get => _GroupDeviceId; set => _GroupDeviceId = value; }
        /// <summary>
        /// Stored without a range check, so zero or negative counts pass through unchanged.
        /// </summary>
        public int NumOfDetectionsValue { get => _NumOfDetectionsValue; set => _NumOfDetectionsValue = value; }
        public AdlRuleDefinitionTypeEnum RuleDefinitionType { get => _RuleDefinitionType; set => _RuleDefinitionType = value; }
    }
}
