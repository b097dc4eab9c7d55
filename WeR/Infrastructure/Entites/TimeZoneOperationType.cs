namespace WeR.Infrastructure.Entites
{
    /// <summary>
    /// Whether a zone's next switch enters or leaves daylight saving; WinterSummerTime for a zone
    /// whose daylight saving is in force, whose next switch leaves it.
    /// </summary>
    public enum TimeZoneOperationType
    {
        ENTER_DST,
        EXIT_DST,
        WinterSummerTime = EXIT_DST
    }
}
