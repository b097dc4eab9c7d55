using WeR.Infrastructure.Interfaces.AdlEventModel;

namespace WeR.Infrastructure.Interfaces.Parsing
{
    /// <summary>
    /// Parses the events whose classes read their own data.
    /// </summary>
    public interface IEventMessageParserFactory
    {
        /// <returns>the parsed message, or null when no class parses the event's code</returns>
        IAlertMsg Parse(EventMessageParserInputDto input);
    }
}
