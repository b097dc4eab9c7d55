namespace LORRITOR.Bumblebee.Events
{
    /// <summary>
    /// A message of Bumblebee panel events.
    /// </summary>
    public class EventsMessage
    {
    }
}
