namespace WeR.Infrastructure.Enums.Adl
{
    /// <summary>
    /// Where a rule or period comes from; policy limits count Controlled ones.
    /// </summary>
    public enum AdlRuleDefinitionTypeEnum
    {
        NotSet = 0,
        Basic = 1,
        UserDefined = 2,
        Controlled = 3,
        Manual = 4,
        Calculated = 5,
        Analytics = 6,
        AccountRulePeriod = 7
    }
}
