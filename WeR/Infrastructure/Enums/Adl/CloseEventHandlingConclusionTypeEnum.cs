namespace WeR.Infrastructure.Enums.Adl
{
    /// <summary>
    /// How closed events are concluded.
    /// </summary>
    public enum CloseEventHandlingConclusionTypeEnum
    {
        CloseEventNumberOfEvents,
        SetAutomated
    }
}
