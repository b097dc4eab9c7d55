/*
 * Checks the delay value of a rule that carries one against a minimum, maximum and step, and
 * returns a one-item warning list when it falls outside them. Limits are stored in public
 * properties that each call resets before use.
 */
using System.Collections.Generic;
using WeR.Infrastructure.Entites.ADL.Rules;
using WeR.Infrastructure.Enums.Adl;
using WeR.Infrastructure.Interfaces.Policies.Adl.Rules;

namespace BL.Settings.Adl.Rules.Validators
{
    public class AdlRuleDelayValidator: IAdlRuleDelayValidator
    {
        public IList<AdlAccountRulesValidationResults> Validate<TRUleType>(TRUleType rule) where TRUleType : IAdlRuleBase
        {
            // Stays null, so a valid rule yields null rather than an empty list.
            IList<AdlAccountRulesValidationResults> ret = null;
            var delayRule = rule as IAdlRuleDelay;
            if (delayRule == null) return null;

            // A step of -1 means no limits apply to this rule type.
            DelayMin = -1;
            DelayMax = -1;
            DelayStep= -1;

            // Only out-of-home rules get limits: 0 to 24*60*3 = 4320.
            if (rule is IAdlRuleOutOfHome)
            {
                DelayMin = 0;
                DelayMax = (24 * 60 * 3);
                DelayStep= 1;
            }
            if (DelayStep != -1)
            {
                // Example: a value of 5000 exceeds 4320 and is rejected, while 30 passes.
                if (delayRule.DelayValue < DelayMin || delayRule.DelayValue > DelayMax || (delayRule.DelayValue % DelayStep != 0 && delayRule.DelayValue % DelayStep != DelayStep))
                {
                    List<AdlAccountRulesValidationResults> warnings = new List<AdlAccountRulesValidationResults>();
                    // The parameters report the limits and the rejected value as strings.
                    warnings.Add(new AdlAccountRulesValidationResults() { ValidatedEntity = "Rule", Message = "Delay values not valid.", Parameters = new List<KeyValuePair<string, string>>() { new KeyValuePair<string, string>("Minimum", DelayMin.ToString()), new KeyValuePair<string, string>("Maximum", DelayMax.ToString()), new KeyValuePair<string, string>("Step", DelayStep.ToString()), new KeyValuePair<string, string>("Value", delayRule.DelayValue.ToString()) }, ValidationCategory = AdlRuleValidationCategoryEnum.Data_Validation, ValidationSubCategory = AdlRuleValidationSubCategoryEnum.Delay });
                    return warnings;

                }
            }

            return ret;
        }
        /// <summary>
        /// These hold the last call's limits and are overwritten on every call.
        /// </summary>
        public int DelayMin { get; set; }
        public int DelayMax { get; set; }
        public int DelayStep { get; set; }



    }
}
