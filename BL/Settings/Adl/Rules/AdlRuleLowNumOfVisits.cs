/*
 * Carries one ADL rule's settings as plain settable properties with no validation or behaviour,
 * while its logical rule type is fixed by the class.
 */
using System;
using WeR.Infrastructure.Enums.Adl;
using WeR.Infrastructure.Interfaces.Policies.Adl.Rules;

namespace BL.Settings.Adl.Rules
{
    public class AdlRuleLowNumOfVisits : IAdlRuleLowNumOfVisits
    {
        #region Properties
        public Guid SystemId { get; set; }
        public int Id { get; set; }
        /// <summary>
        /// Has no setter or backing field, so every instance reports LowNumOfVisits whatever its
        /// other properties hold.
        /// </summary>
        public AdlRuleTypeEnum LogicalRuleType { get => AdlRuleTypeEnum.LowNumOfVisits; }
        public string Name { get; set; }
        public bool Enabled { get; set; }
        public bool Editable { get; set; }
        public IAdlRuleSystemId PeriodId { get; set; }
        public int NumOfDetectionsValue { get; set; }
        public bool IsGroup { get; set; }
        public int GroupDeviceId { get; set; }
        public AdlRuleDefinitionTypeEnum RuleDefinitionType { get; set; }
        #endregion Properties
    }
}
