using System;

namespace LORRITOR.Bumblebee.Common.Types.StringEnum
{
    /// <summary>
    /// The text that stands for an enum member in the panel protocol.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class StringValueAttribute : Attribute
    {
        public string Value { get; private set; }

        public StringValueAttribute(string value)
        {
            Value = value;
        }
    }
}
