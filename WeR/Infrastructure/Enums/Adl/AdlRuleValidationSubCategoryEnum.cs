namespace WeR.Infrastructure.Enums.Adl
{
    /// <summary>
    /// The check a rules validation failure comes from.
    /// </summary>
    public enum AdlRuleValidationSubCategoryEnum
    {
        Delay,
        DurationValue,
        Group,
        InvalidTime,
        MAX_MIN_NUMBER_OF_DETECTIONS_INVALID,
        MaxLimit,
        PeriodExist,
        PeriodMaxLimit,
        StartEndTimeEquality,
        TypeMaxLimits,
        UniqueFailure
    }
}
