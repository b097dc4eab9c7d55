/*
 * Formats a 16-bit signed value as hex. Parse reads the text as Int16 hex, so "FFFF" gives -1.
 * Convert parses the value's decimal text as Int16 before applying the format string.
 */
using System;
using System.Globalization;

namespace LORRITOR.Bumblebee.Common.Formatters
{
    [AttributeUsage(AttributeTargets.Property)]
    public class SmallSignedNumberHexArgumentFormatter : BasicArgumentFormatter
    {
        private readonly bool _unsigned;

        public SmallSignedNumberHexArgumentFormatter(int order, int length, string format) : this(order, length, format, false)
        {
        }

        public SmallSignedNumberHexArgumentFormatter(int order, int length, string format, bool unsigned) : 
            base(order, length, format, false)
        {
            _unsigned = unsigned;
        }

        public SmallSignedNumberHexArgumentFormatter(int order, int length, string format, char delimiter) :
            base(order, length, format, delimiter, false)
        {
        }

        public override object Parse(string data)
        {
	        return Int16.Parse(data, NumberStyles.HexNumber);            
        }

        public override string Convert(Object data)
        {
            // Values outside -32768 to 32767 throw OverflowException, and non-decimal text throws
            // FormatException. With format {0:X4}, -1 is written as FFFF, which matches Parse.
            return String.Format(Format, Int16.Parse(data.ToString()));
        }
    }
}
