/*
 * Checks whether a duration-based ADL rule's duration value lies within a range and on a step grid
 * that depend on the rule's interface type. Validate resets the bounds and picks them from the
 * rule type. It then tests the value and returns a one-item failure list, or null when the rule
 * passes or isn't duration-based.
 */
using System.Collections.Generic;
using WeR.Infrastructure.Entites.ADL;
using WeR.Infrastructure.Entites.ADL.Rules;
using WeR.Infrastructure.Enums.Adl;
using WeR.Infrastructure.Interfaces.Policies.Adl.Rules;

namespace BL.Settings.Adl.Rules.Validators;

public class AdlRuleDurationValidator : IAdlRuleDurationValidator
{
    /// <summary>
    /// These three properties are overwritten by every Validate call, so they hold the bounds of
    /// the most recent call only.
    /// </summary>
    public int DurationMin { get; set; }

    public int DurationMax { get; set; }

    public int DurationStep { get; set; }
    
    /// <summary>
    /// Callers get null both for non-duration rules and for valid values, so only a non-null list
    /// signals failure.
    /// </summary>
    public IList<AdlAccountRulesValidationResults> Validate<TRUleType>(TRUleType rule) where TRUleType : IAdlRuleBase
    {
        if (rule is not IAdlRuleDuration ruleDuration)
        {
            return null;
        }
        // Resetting to -1 marks "no matching rule type", so bounds from a previous call never leak
        // into this one.
        DurationMin = -1;
        DurationMax = -1;
        DurationStep = -1;

        // These checks are independent ifs, not else-ifs, so a rule implementing several
        // interfaces gets the bounds of the last matching block.
        if (rule is IAdlRuleOpenDoor)
        {
            DurationMin = 5;
            DurationMax = 720;
            DurationStep = 5;
        }

        if (rule is IAdlRuleWandering)
        {
            DurationMin = 5;
            DurationMax = 720;
            DurationStep = 5;
        }

        if (rule is IAdlRuleLongStay)
        {
            DurationMin = 5;
            DurationMax = 720;
            DurationStep = 5;
        }

        if (rule is IAdlRuleShortStay)
        {
            DurationMin = 5;
            DurationMax = 720;
            DurationStep = 5;
        }

        if (rule is IAdlRuleShortStayBedroom)
        {
            DurationMin = 5;
            DurationMax = 720;
            DurationStep = 5;
        }

        if (rule is IAdlRuleInactivity)
        {
            DurationMin = 5;
            DurationMax = 720;
            DurationStep = 5;
        }

        if (rule is IAdlRuleUnexpectedEntryExit)
        {
            DurationMin = 0;
            DurationMax = 1200;
            DurationStep = 5;
        }

        if (rule is IAdlRuleSustainedActivity)
        {
            DurationMin = 1;
            DurationMax = 240;
            DurationStep = 1;
        }

        // A step still at -1 means no known type matched, and the value is accepted without
        // checks.
        if (DurationStep != -1)
        {
            // For example, an open-door rule with value 12 fails because 12 % 5 = 2, while 720
            // passes and 0 fails as below the minimum of 5.
            if (ruleDuration.DurationValue < DurationMin 
                || ruleDuration.DurationValue > DurationMax
                || (ruleDuration.DurationValue % DurationStep != 0 && ruleDuration.DurationValue % DurationStep != DurationStep))
            {
                // validation failed!
                var results = new List<AdlAccountRulesValidationResults>();
                // Parameters carry the bounds and the rejected value so the caller can explain the
                // failure.
                results.Add(new AdlAccountRulesValidationResults()
                {
                    ValidatedEntity = "Rule",
                    Message = "Duration values not valid.",
                    Parameters = new List<KeyValuePair<string, string>>() 
                    {
                        new KeyValuePair<string, string>("Minimum", DurationMin.ToString()),
                        new KeyValuePair<string, string>("Maximum", DurationMax.ToString()),
                        new KeyValuePair<string, string>("Step", DurationStep.ToString()),
                        new KeyValuePair<string, string>("Value", ruleDuration.DurationValue.ToString())
                    },
                    ValidationCategory = AdlRuleValidationCategoryEnum.RulesValues,
                    ValidationSubCategory = AdlRuleValidationSubCategoryEnum.DurationValue
                });

                return results;
            }
        }

        return null;
    }
}
