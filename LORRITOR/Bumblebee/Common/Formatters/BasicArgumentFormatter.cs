using System;

namespace LORRITOR.Bumblebee.Common.Formatters
{
    /// <summary>
    /// Describes one field of a panel message on the property that holds it: the field's place
    /// (Order), its length in characters, its format and an optional delimiter that ends it.
    /// Parse reads the field text into a value and Convert writes the value back as text.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public abstract class BasicArgumentFormatter : Attribute
    {
        public int Order { get; private set; }
        public int Length { get; set; }
        public char? Delimiter { get; private set; }
        public string Format { get; private set; }
        public bool IsOptional { get; private set; }

        protected BasicArgumentFormatter(int order, int length, bool isOptional)
        {
            Order = order;
            Length = length;
            IsOptional = isOptional;
        }

        protected BasicArgumentFormatter(int order, int length, char delimiter, bool isOptional)
            : this(order, length, isOptional)
        {
            Delimiter = delimiter;
        }

        protected BasicArgumentFormatter(int order, int length, string format, bool isOptional)
            : this(order, length, isOptional)
        {
            Format = format;
        }

        protected BasicArgumentFormatter(int order, int length, string format, char delimiter, bool isOptional)
            : this(order, length, delimiter, isOptional)
        {
            Format = format;
        }

        public abstract object Parse(string data);

        public abstract string Convert(object data);

        /// <summary>
        /// Returns this field's text from the start of data: the text before the delimiter when
        /// the field has one, else its first Length characters.
        /// </summary>
        public virtual string GetSubstring(string data)
        {
            if (Delimiter.HasValue)
            {
                return data.Substring(0, data.IndexOf(Delimiter.Value));
            }

            return data.Substring(0, Length);
        }
    }
}
