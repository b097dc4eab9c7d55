using System.Text;
using Newtonsoft.Json;

namespace LORRITOR.Bumblebee.Events
{
    /// <summary>
    /// A message of Bumblebee panel events: its header carries the message as the panel sent it.
    /// </summary>
    public class EventsMessage
    {
        public EventsMessageHeader Header { get; set; }

        /// <summary> Reads a message from its JSON in UTF-8. </summary>
        public static EventsMessage Deserialize(byte[] data)
        {
            return JsonConvert.DeserializeObject<EventsMessage>(Encoding.UTF8.GetString(data));
        }
    }
}
