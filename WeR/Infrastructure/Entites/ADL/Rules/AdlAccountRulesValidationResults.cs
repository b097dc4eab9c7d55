/*
 * One validation failure: the entity checked, a message with named parameters, a category and a
 * subcategory.
 */
using System.Collections.Generic;
using WeR.Infrastructure.Enums.Adl;

namespace WeR.Infrastructure.Entites.ADL.Rules
{
    /// <summary>
    /// One failure found when validating an account's rules.
    /// </summary>
    public class AdlAccountRulesValidationResults
    {
        public string ValidatedEntity { get; set; }

        public string Message { get; set; }

        /// <summary>
        /// Has no initializer, so it stays null until set.
        /// </summary>
        public List<KeyValuePair<string, string>> Parameters { get; set; }

        public AdlRuleValidationCategoryEnum ValidationCategory { get; set; }

        public AdlRuleValidationSubCategoryEnum ValidationSubCategory { get; set; }
    }
}
