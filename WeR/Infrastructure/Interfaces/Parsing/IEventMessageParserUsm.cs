namespace WeR.Infrastructure.Interfaces.Parsing
{
    /// <summary>
    /// Handles a USM protocol message.
    /// </summary>
    public interface IEventMessageParserUsm
    {
        void HandleUsm(string message);
    }
}
