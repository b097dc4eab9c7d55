/*
 * Turns an analytics rule into a numeric config-file id by testing its runtime subtype:
 * low-activity rules give 2, possible-fall rules give 4, and any other subtype throws.
 */
using System;
using WeR.Infrastructure.Interfaces.Policies.Adl.Rules;

namespace BL.Settings.Adl.ConfigFileGeneration;

internal static class RuleAdlAnalyticsConfigFileExt
{
    public static int GetRuleConfigFileId(
        this AdlAccountRulesAnalyticsRuleDto analyticsRule)
    {
        if (analyticsRule.IsRuleLowActivity())
            return 2;
        // Other subtypes throw with the rule's runtime type attached; a null rule fails both tests
        // and then throws NullReferenceException from GetType.
        if (analyticsRule.IsRulePossibleFall())
            return 4;
        else
            throw new ArgumentOutOfRangeException(
                nameof(analyticsRule), analyticsRule.GetType(), null);
    }

    /// <summary>
    /// The type test also matches subclasses and is false for null.
    /// </summary>
    public static bool IsRuleLowActivity(
        this AdlAccountRulesAnalyticsRuleDto analyticsRule) =>
        analyticsRule is AdlAccountRulesAnalyticsRuleLowActivityDto;

    public static bool IsRulePossibleFall(
        this AdlAccountRulesAnalyticsRuleDto analyticsRule) =>
        analyticsRule is AdlAccountRulesAnalyticsRulePossibleFallDto;
}
