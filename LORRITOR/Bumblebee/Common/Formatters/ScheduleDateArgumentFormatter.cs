/*
 * Reads and writes a date as six hex digits, two each for the year after 2000, the month and the
 * day. The time of the parsed date is midnight.
 */
using System;
using System.Globalization;

namespace LORRITOR.Bumblebee.Common.Formatters
{
    public class ScheduleDateArgumentFormatter : BasicArgumentFormatterNoLength
    {
        public ScheduleDateArgumentFormatter(int order):base(order,false)
        {
        }

        public override object Parse(string data)
        {
            // The year byte is the year of the century, so "18" is hex 0x18, which is 2024.
            return new DateTime(2000 + int.Parse(data.Substring(0, 2), NumberStyles.HexNumber),
                                                           int.Parse(data.Substring(2, 2), NumberStyles.HexNumber),
                                                           int.Parse(data.Substring(4, 2), NumberStyles.HexNumber),
                                                           0, 0, 0);
        }
 
        public override string Convert(object data)
        {
             var d = (DateTime)data;
             // The two decimal year digits are written as hex, so 2024-03-09 becomes "180309",
             // which Parse turns back into the same date.
             return String.Format("{0:X2}{1:X2}{2:X2}", int.Parse(d.ToString("yy")), d.Month, d.Day);
        }

    }

    
}
