/*
 * Reads and writes a date and time as ten hex digits, two each for year after 2000, month, day,
 * hour and minute. Seconds are dropped in both directions.
 */
using System;
using System.Globalization;

namespace LORRITOR.Bumblebee.Common.Formatters
{
    public class ScheduleDateTimeArgumentFormatter : BasicArgumentFormatterNoLength
    {
        public ScheduleDateTimeArgumentFormatter(int order)
            : base(order, false)
        {
        }

        public override object Parse(string data)
        {
            // As in the date formatter, the year byte is the year of the century.
            return new DateTime(2000 + int.Parse(data.Substring(0, 2), NumberStyles.HexNumber),
                int.Parse(data.Substring(2, 2), NumberStyles.HexNumber),
                int.Parse(data.Substring(4, 2), NumberStyles.HexNumber),
                int.Parse(data.Substring(6, 2), NumberStyles.HexNumber),
                int.Parse(data.Substring(8, 2), NumberStyles.HexNumber),
                0);
        }

        public override string Convert(object data)
        {
            var d = (DateTime)data;
            // Example: 2024-12-31 23:59 gives 18, 0C, 1F, 17 and 3B, so "180C1F173B"; Parse turns
            // this back into the same minute.
            return String.Format("{0:X2}{1:X2}{2:X2}{3:X2}{4:X2}", int.Parse(d.ToString("yy")), d.Month, d.Day, d.Hour, d.Minute);

        }

    }

    
}
