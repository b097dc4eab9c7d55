using System.Text.RegularExpressions;
using WeR.Infrastructure.Entites.TimeZone;

namespace WeR.Infrastructure.Interfaces.Parsing
{
    /// <summary>
    /// The body of a panel event message, split into the fields an event parser reads, with the
    /// event's times.
    /// </summary>
    public class EventMessageParserInputDto
    {
        /// <summary> The two-character type of the device the event comes from. </summary>
        public string DeviceTypeString { get; set; }

        /// <summary> The flag before the event code: 'A' starts a condition, anything else ends it. </summary>
        public string EventTypeAdditionalData { get; set; }

        /// <summary> The three-character event code. </summary>
        public string EventType { get; set; }

        /// <summary> The event's own data, after the event code and before the closing '!'. </summary>
        public string EventData { get; set; }

        public TimeInfo TimeInfoData { get; set; }

        /// <summary>
        /// Takes the fields from a match of the event body pattern, whose groups carry the names of
        /// the properties.
        /// </summary>
        public static EventMessageParserInputDto BuildFrom(Match match, TimeInfo timeInfo)
        {
            return new EventMessageParserInputDto
            {
                DeviceTypeString = match.Groups["DeviceTypeString"].Value,
                EventTypeAdditionalData = match.Groups["EventTypeAdditionalData"].Value,
                EventType = match.Groups["EventType"].Value,
                EventData = match.Groups["EventData"].Value,
                TimeInfoData = timeInfo
            };
        }
    }
}
