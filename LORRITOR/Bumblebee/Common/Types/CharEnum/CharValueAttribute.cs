using System;

namespace LORRITOR.Bumblebee.Common.Types.CharEnum
{
    /// <summary>
    /// The character that stands for an enum member in the panel protocol. The member marked
    /// DefaultValue is the one an unknown character reads as.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class CharValueAttribute : Attribute
    {
        public char Value { get; private set; }
        public CharValueOptions? Options { get; private set; }

        public CharValueAttribute(char value)
        {
            Value = value;
        }

        public CharValueAttribute(char value, CharValueOptions options) : this(value)
        {
            Options = options;
        }
    }
}
