namespace WeR.Infrastructure.Enums.Adl
{
    /// <summary>
    /// The kind of a rules-policy limit. Its one kind, a rule type's maximum quantity, goes by two names.
    /// </summary>
    public enum AdlRulePolicyLimitTypesEnum
    {
        SpecificRuleQuantity = 1,
        MaxQuantity = SpecificRuleQuantity
    }
}
