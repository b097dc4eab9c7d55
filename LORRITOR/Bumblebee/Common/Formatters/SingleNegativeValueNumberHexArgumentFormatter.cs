/*
 * A hex number formatter with one reserved code: a configured hex string stands for one configured
 * integer. Parse checks for the reserved text before hex parsing, and Convert checks for the
 * reserved value before formatting. The two methods therefore map that pair to each other in both
 * directions, and every other value is handled as plain hex.
 */
using System;
using System.Globalization;

namespace LORRITOR.Bumblebee.Common.Formatters
{
    [AttributeUsage(AttributeTargets.Property)]
    public class SingleNegativeValueNumberHexArgumentFormatter : BasicArgumentFormatter
    {
        private readonly bool _unsigned;
        private string _negativeHex;
        private int _negativeVal;

        public SingleNegativeValueNumberHexArgumentFormatter(int order, int length, string format, string negativeHex, int negativeVal) : 
            this(order, length, format, false, negativeHex, negativeVal) 
        { }

        public SingleNegativeValueNumberHexArgumentFormatter(int order, int length, string format, bool unsigned, string negativeHex, int negativeVal) : 
            base(order, length, format, false)
        {
            _unsigned = unsigned;
            _negativeHex = negativeHex;
            _negativeVal = negativeVal;
        }

        /// <summary>
        /// This overload leaves _unsigned false, so any input that is not the reserved text parses
        /// as Int32.
        /// </summary>
        public SingleNegativeValueNumberHexArgumentFormatter(int order, int length, string format, char delimiter, string negativeHex, int negativeVal) :
            base(order, length, format, delimiter, false)
        {
            _negativeHex = negativeHex;
            _negativeVal = negativeVal;
        }

        public override object Parse(string data)
        {
            // A null or empty _negativeHex turns the special case off, so all input goes to hex
            // parsing.
            if (!String.IsNullOrEmpty(_negativeHex) && _negativeHex == data)
            {
                return _negativeVal;
            }

            if(_unsigned)
                return UInt32.Parse(data,NumberStyles.HexNumber);

            return Int32.Parse(data, NumberStyles.HexNumber);
        }

        public override string Convert(Object data)
        {
            int convertedVal;
            // The value is compared through its text, so any type whose ToString is an integer,
            // such as a boxed short, can match. With _negativeVal -1 and _negativeHex "FF", a
            // value of -1 becomes "FF" instead of passing through the format string.
            if (Int32.TryParse(data.ToString(), out convertedVal))
            {
                if (convertedVal == _negativeVal)
                    return _negativeHex;
            }

            return String.Format(Format, data);
        }
    }
}
