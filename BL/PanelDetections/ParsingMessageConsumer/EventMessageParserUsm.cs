using System.Text;
using WeR.Infrastructure.Interfaces.Parsing;

namespace BL.PanelDetections.ParsingMessageConsumer
{
    /// <summary>
    /// A USM message is a panel's EHCP message (its "USM" event answers a user command), so it takes
    /// the alert path of the parser, as alert bytes do.
    /// </summary>
    public class EventMessageParserUsm : IEventMessageParserUsm
    {
        private readonly Parser _parser = new Parser();

        public void HandleUsm(string message)
        {
            _parser.Parse(Encoding.ASCII.GetBytes(message), true);
        }
    }
}
