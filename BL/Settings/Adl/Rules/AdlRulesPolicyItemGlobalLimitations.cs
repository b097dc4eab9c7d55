/*
 * Holds global caps for a rules policy: a maximum rule count, a maximum period count, and
 * per-definition-type maximum values for rules and for periods. Clone goes through the private
 * copy constructor, which copies both counts and refills fresh dictionaries entry by entry, so a
 * clone's dictionaries are separate from the source's.
 */
using System.Collections.Generic;
using WeR.Infrastructure.Enums.Adl;
using WeR.Infrastructure.Interfaces.Policies.Adl.Rules;

namespace BL.Settings.Adl.Rules
{
    public class AdlRulesPolicyItemGlobalLimitations : IAdlRulesPolicyItemGlobalLimitations
    {
        private int limit;
        private int numbersOfPeriods;
        /// <summary>
        /// Both dictionaries start empty; the copy constructor chains here first and then adds
        /// entries to them.
        /// </summary>
        public AdlRulesPolicyItemGlobalLimitations()
        {
            MaxValueRuleDefinitionType = new Dictionary<AdlRuleDefinitionTypeEnum, int>();
            MaxValuePeriodDefinitionType = new Dictionary<AdlRuleDefinitionTypeEnum, int>();
        }

        private AdlRulesPolicyItemGlobalLimitations(IAdlRulesPolicyItemGlobalLimitations globalLimitations)
            : this()
        {
            MaxNumberOfRules = globalLimitations.MaxNumberOfRules;
            MaxNumberOfPeriods = globalLimitations.MaxNumberOfPeriods;
            // Entries are copied rather than the reference, so editing the clone's dictionary
            // leaves the source unchanged. A null source dictionary would throw here.
            foreach (KeyValuePair<AdlRuleDefinitionTypeEnum, int> item in globalLimitations.MaxValueRuleDefinitionType)
            {
                MaxValueRuleDefinitionType.Add(item.Key, item.Value);
            }

            foreach (KeyValuePair<AdlRuleDefinitionTypeEnum, int> item in globalLimitations.MaxValuePeriodDefinitionType)
            {
                MaxValuePeriodDefinitionType.Add(item.Key, item.Value);
            }
        }

        public int MaxNumberOfRules
        {
            get { return limit; }
            set { limit = value; }
        }

        public int MaxNumberOfPeriods
        {
            get { return numbersOfPeriods; }
            set { numbersOfPeriods = value; }
        }

        public Dictionary<AdlRuleDefinitionTypeEnum, int> MaxValueRuleDefinitionType { get; set; }

        public Dictionary<AdlRuleDefinitionTypeEnum, int> MaxValuePeriodDefinitionType { get; set; }

        /// <summary>
        /// Keys and values are enums and ints, so the clone shares no mutable state with this
        /// instance.
        /// </summary>
        public IAdlRulesPolicyItemGlobalLimitations Clone()
        {
            return new AdlRulesPolicyItemGlobalLimitations(this);
        }
    }
}
