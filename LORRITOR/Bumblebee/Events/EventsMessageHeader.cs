using ProtoBuf;

namespace LORRITOR.Bumblebee.Events
{
    /// <summary>
    /// The header of a message of Bumblebee panel events.
    /// </summary>
    [ProtoContract]
    public class EventsMessageHeader
    {
        [ProtoMember(1)]
        public string OriginalMessage { get; set; }
    }
}
