namespace WeR.Infrastructure.Entites
{
    /// <summary>
    /// Whether a zone's next switch enters or leaves daylight saving.
    /// </summary>
    public enum TimeZoneOperationType
    {
        ENTER_DST,
        EXIT_DST
    }
}
