using WeR.Infrastructure.Interfaces.AdlEventModel;

namespace WeR.Infrastructure.Interfaces.Extensions
{
    /// <summary>
    /// Runs on every alert that the parser has parsed.
    /// </summary>
    public interface IParsedMessageHandlerExtension
    {
        void HandleParsedMessage(IAlertMsg message);
    }
}
