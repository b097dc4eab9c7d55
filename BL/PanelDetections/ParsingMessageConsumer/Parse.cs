/*
 * Abstract base whose subclasses turn a raw byte array into a T.
 */
using WeR.Infrastructure.Interfaces.AdlEventModel;

namespace BL.PanelDetections.ParsingMessageConsumer
{
    public abstract class Parse<T>
    {
        public IBaseADLMessage messageRecord;

        /// <summary>
        /// Each subclass decides how the whole byte array maps to T.
        /// </summary>
        public abstract T ParseBytes(byte[] allBytes);

    }
}
