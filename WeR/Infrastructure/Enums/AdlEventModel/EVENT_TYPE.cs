namespace WeR.Infrastructure.Enums.AdlEventModel
{
    /// <summary>
    /// The family of a panel event, from the family letter of the message.
    /// </summary>
    public enum EVENT_TYPE
    {
        Message,
        Status,
        Tamper,
        Alarm
    }
}
