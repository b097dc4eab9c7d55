namespace LORRITOR.Bumblebee.Events
{
    /// <summary>
    /// The header of a message of Bumblebee panel events.
    /// </summary>
    public class EventsMessageHeader
    {
        public string OriginalMessage { get; set; }
    }
}
