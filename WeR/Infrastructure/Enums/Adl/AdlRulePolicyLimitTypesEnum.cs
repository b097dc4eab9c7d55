namespace WeR.Infrastructure.Enums.Adl
{
    /// <summary>
    /// The kind of a rules-policy limit.
    /// </summary>
    public enum AdlRulePolicyLimitTypesEnum
    {
        SpecificRuleQuantity = 1,
        MaxQuantity = 2
    }
}
