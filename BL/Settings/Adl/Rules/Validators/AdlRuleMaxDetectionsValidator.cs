/*
 * Checks whether a rule's number of detections lies within an allowed range, and reports a single
 * validation error when it does not. Validate takes the range from the rule's kind and stores it
 * in the instance properties, so they hold the bounds of the most recent call. A null result means
 * either that the rule does not carry a detection count or that no error was found.
 */
using System;
using System.Collections.Generic;
using WeR.Infrastructure.Entites.ADL.Rules;
using WeR.Infrastructure.Enums.Adl;
using WeR.Infrastructure.Interfaces.Policies.Adl.Rules;
namespace BL.Settings.Adl.Rules.Validators
{
    public class AdlRuleMaxDetectionsValidator : IAdlRuleMaxDetectionsValidator
    {
        int _maxNumOfDetections;
        int _minNumOfDetections;
        public IList<AdlAccountRulesValidationResults> Validate<TRUleType>(TRUleType rule) where TRUleType : IAdlRuleBase
        {
            IAdlRuleMaxDetections irule = rule as IAdlRuleMaxDetections;
            if (irule == null)
            {
                return null;
            }
            //# Set default levels
            this.MaxNumOfDetections = -1;
            this.MinNumOfDetections = -1;
            // Each of the four kinds below gets the same range of 1 to 255, so a rule matching
            // several of them ends up with that same range.
            if (rule is IAdlRuleExcessiveNumOfDetections)
            {
                this.MinNumOfDetections = 1;
                this.MaxNumOfDetections = Byte.MaxValue;
            }
            if (rule is IAdlRuleHighNumOfVisits)
            {
                this.MinNumOfDetections = 1;
                this.MaxNumOfDetections = Byte.MaxValue;
            }
            if (rule is IAdlRuleLowNumOfVisits)
            {
                this.MinNumOfDetections = 1;
                this.MaxNumOfDetections = Byte.MaxValue;
            }
            if (rule is IAdlRuleLowNumOfDetections)
            {
                this.MinNumOfDetections = 1;
                this.MaxNumOfDetections = Byte.MaxValue;
            }
            // A -1 maximum skips the check, so a detection-count rule of no listed kind always
            // passes. Otherwise a value of 0 or 300 fails, and the result reports Minimum "1",
            // Maximum "255" and the offending value.
            if (MaxNumOfDetections != -1)
                if (irule.NumOfDetectionsValue > MaxNumOfDetections || irule.NumOfDetectionsValue < MinNumOfDetections )
            {
                List<AdlAccountRulesValidationResults> errors = new List<AdlAccountRulesValidationResults>();
                errors.Add(new AdlAccountRulesValidationResults()
                {
                    ValidatedEntity = "Rule",
                    Message = "Maximum/Minimum number of detections invalid.",
                    Parameters = new List<KeyValuePair<string, string>>()
                     {
                            new KeyValuePair<string, string> ("Minimum", MinNumOfDetections.ToString() ),
                            new KeyValuePair<string, string> ("Maximum", MaxNumOfDetections.ToString()),
                            new KeyValuePair<string, string> ("Value", irule.NumOfDetectionsValue.ToString()),
                    },
                    ValidationCategory = AdlRuleValidationCategoryEnum.RULES_LOGIC_STRUCTURE_VALIDATION,
                    ValidationSubCategory = AdlRuleValidationSubCategoryEnum.MAX_MIN_NUMBER_OF_DETECTIONS_INVALID,
                });
                return errors;
            }
            // Reached both when the value is in range and when no range applied.
            return null;
        }
        public int MaxNumOfDetections { get => _maxNumOfDetections; set => _maxNumOfDetections = value; }
        public int MinNumOfDetections { get => _minNumOfDetections; set => _minNumOfDetections = value; }
    }
}
