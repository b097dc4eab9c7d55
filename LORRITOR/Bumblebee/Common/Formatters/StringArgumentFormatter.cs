/*
 * Passes a string field through unchanged in both directions. The real work is in GetSubstring,
 * which picks the field's text out of the incoming data and may reset Length to match what it
 * found.
 */
using System;


namespace LORRITOR.Bumblebee.Common.Formatters
{
    [AttributeUsage(AttributeTargets.Property)]
    public class StringArgumentFormatter : BasicArgumentFormatter
    {
        private int[] OptionalLengths { get; set; }

        public StringArgumentFormatter(int order, int length) : base(order, length,false)
        {
           
        }

        public StringArgumentFormatter(int order, int length,char delimiter) :
            base(order, length, delimiter,false)
        {
        }

        public StringArgumentFormatter(int order, int length, int[] optionalLengths) :
            base(order, length, false)
        {
            OptionalLengths = optionalLengths;
        }

        public override object Parse(string data)
        {
            return data;
        }

        public override string Convert(Object data)
        {
            return data.ToString();
        }

        public override string GetSubstring(string data)
        {
           
            if (Delimiter.HasValue)
            {
                // The data must contain the delimiter, or IndexOf returns -1 and Substring throws.
                // For "ABC;rest" with ';', this returns "ABC" and sets Length to 4, so Length
                // covers the delimiter too.
                data = data.Substring(0, data.IndexOf(Delimiter.Value));
                Length = data.Length +1;
                return  data;
            }

            if (OptionalLengths != null)
            {
                // When the whole data length is one of the allowed lengths, Length takes that
                // value. The change stays on the instance for later calls.
                if (Array.IndexOf(OptionalLengths, data.Length) >= 0)
                {
                    Length = data.Length;
                }
            }

            return  data.Substring(0, Length);
        }
    }
}
