namespace WeR.Infrastructure.Enums
{
    /// <summary>
    /// The state an alert state handler gives an incoming alert.
    /// </summary>
    public enum EventState
    {
        Close,
        End,
        EventClosed,
        INACTIVE,
        NewEvent,
        Relevant,
        Saved
    }
}
