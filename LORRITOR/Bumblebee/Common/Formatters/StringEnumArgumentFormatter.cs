/*
 * Maps a string field to an enum value through the StringValue text on its members. Parse looks up
 * the member by EnumType, and Convert reads the member's text.
 */
using System;
using LORRITOR.Bumblebee.Common.Types.StringEnum;

namespace LORRITOR.Bumblebee.Common.Formatters
{
    [AttributeUsage(AttributeTargets.Property)]
    public  class StringEnumArgumentFormatter : BasicArgumentFormatter
    {

        public Type EnumType { get; set; }

        public StringEnumArgumentFormatter(int order, int length, Type enumType) : base(order, length,false)
        {
            EnumType = enumType;
        }

        public override object Parse(string data)
        {
            return StringEnumExtensions.GetEnumValue(data, EnumType);
           
        }

        public override string Convert(object data)
        {
            return ((System.Enum)data).GetStringValue();
        }
    }
}
