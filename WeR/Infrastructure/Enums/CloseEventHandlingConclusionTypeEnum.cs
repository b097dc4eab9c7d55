namespace WeR.Infrastructure.Enums
{
    /// <summary>
    /// How closed events are concluded; stored with each event it closes.
    /// </summary>
    public enum CloseEventHandlingConclusionTypeEnum
    {
        SetAutomated = 1,
        CloseEventNumberOfEvents = 2
    }
}
