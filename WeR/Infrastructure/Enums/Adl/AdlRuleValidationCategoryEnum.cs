namespace WeR.Infrastructure.Enums.Adl
{
    /// <summary>
    /// The area a rules validation failure belongs to.
    /// </summary>
    public enum AdlRuleValidationCategoryEnum
    {
        Data_Validation,
        DaysOfWeek,
        Devices,
        Group,
        Periods,
        RULES_LOGIC_STRUCTURE_VALIDATION,
        Rules,
        RulesValues,
        Times
    }
}
