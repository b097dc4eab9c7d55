/*
 * Base for decorators that wrap another ActivityMessageRecord parser and keep it for subclasses to
 * build on.
 */
using BL.PanelDetections.Alert;
using WeR.Infrastructure.Enums;

namespace BL.PanelDetections.ParsingMessageConsumer
{
    abstract class ADLDecorator : Parse<ActivityMessageRecord>
    {
        protected Parse<ActivityMessageRecord> baseParser;

        public ADLDecorator(Parse<ActivityMessageRecord> baseParser)
        {
            this.baseParser = baseParser;
        }
    }
}
