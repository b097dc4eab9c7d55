using System.IO;
using ProtoBuf;

namespace LORRITOR.Bumblebee.Events
{
    /// <summary>
    /// A message of Bumblebee panel events: its header carries the message as the panel sent it.
    /// It travels in protobuf, as the broker messages do: the header is field 1.
    /// </summary>
    [ProtoContract]
    public class EventsMessage
    {
        [ProtoMember(1)]
        public EventsMessageHeader Header { get; set; }

        public static EventsMessage Deserialize(byte[] data)
        {
            using var stream = new MemoryStream(data);
            return Serializer.Deserialize<EventsMessage>(stream);
        }
    }
}
