/*
 * Formats an integer property as hex text. Parse reads hex digits into an Int32, or into a UInt32
 * when unsigned is set, and Convert writes the value through the format string.
 */
using System;
using System.Globalization;

namespace LORRITOR.Bumblebee.Common.Formatters
{
    [AttributeUsage(AttributeTargets.Property)]
    public class NumberHexArgumentFormatter : BasicArgumentFormatter
    {
        private readonly bool _unsigned;

        public NumberHexArgumentFormatter(int order, int length, string format) : this(order, length, format, false)
        {
        }

        public NumberHexArgumentFormatter(int order, int length, string format, bool unsigned) : 
            base(order, length, format, false)
        {
            _unsigned = unsigned;
        }

        /// <summary>
        /// This overload leaves _unsigned at its default of false, so Parse returns Int32.
        /// </summary>
        public NumberHexArgumentFormatter(int order, int length, string format, char delimiter) :
            base(order, length, format, delimiter, false)
        {
        }

        public override object Parse(string data)
        {
            if(_unsigned)
                return UInt32.Parse(data,NumberStyles.HexNumber);
            // Hex parsing reads the bits as two's complement, so "FFFFFFFF" gives -1 here rather
            // than overflowing.
            return Int32.Parse(data, NumberStyles.HexNumber);
        }

        public override string Convert(Object data)
        {
            return String.Format(Format, data);
        }
    }
}
