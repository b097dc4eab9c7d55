namespace WeR.Infrastructure.Enums.Resources
{
    /// <summary>
    /// The kind of entity a localized resource names.
    /// </summary>
    public enum ResourceLocalizedEntityTypesEnum
    {
        ADLRuleName = 1,
        ADLRulePeriod = 2
    }
}
