/*
 * Serializable settings object for one presence rule: the rule type is fixed to presence, and
 * every other value is a plain settable property with no checks.
 */
using System;

using WeR.Infrastructure.Interfaces.Policies.Adl.Rules;
using WeR.Infrastructure.Enums.Adl;

namespace BL.Settings.Adl.Rules
{
    [Serializable]
    public class AdlRulePresence : IAdlRulePresence
    {
        public Guid SystemId { get; set; }
        public int Id { get; set; }

        public AdlRuleTypeEnum LogicalRuleType => AdlRuleTypeEnum.VA_TYPE_PRESENCE;

        public string Name { get; set; }
        public bool Enabled { get; set; }
        public bool Editable { get; set; }

        public IAdlRuleSystemId PeriodId { get; set; }

        public int NumOfDetectionsValue { get; set; }

        public bool IsGroup { get; set; } = false;

        /// <summary>
        /// Stays null until assigned, so a new rule starts as a non-group rule with no device list.
        /// </summary>
        public int[] GroupDeviceList { get; set; } = null;

        public AdlRuleDefinitionTypeEnum RuleDefinitionType { get; set; }
    }
}
