/*
 * Parses and writes a DateTime with one exact format string, so text that does not match makes
 * Parse throw FormatException. Passing null as the provider makes ParseExact use the current
 * culture.
 */
using System;

namespace LORRITOR.Bumblebee.Common.Formatters
{
    [AttributeUsage(AttributeTargets.Property)]
    public class TimeStampArgumentFormatter : BasicArgumentFormatter
    {
        public TimeStampArgumentFormatter(int order, int length, string format, bool isOptional = false)
            : base(order, length, format, isOptional)
        {

        }

        public override object Parse(string data)
        {
            return DateTime.ParseExact(data, this.Format, null);
        }
 
        public override string Convert(Object data)
        {
            return ((DateTime)data).ToString(this.Format);
        }
    }
}
