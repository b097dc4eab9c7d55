namespace WeR.Infrastructure.Enums.Adl
{
    /// <summary>
    /// The unit of a rule's duration or delay value.
    /// </summary>
    public enum AdlRuleDurationUnitsEnum
    {
        Seconds,
        Minutes,
        Hours
    }
}
