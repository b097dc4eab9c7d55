using System;
using System.Globalization;

namespace LORRITOR.Bumblebee.Common.Formatters
{
    /// <summary>
    /// Schedule date as three hex bytes in the order year, month, day.
    /// </summary>
    public class ScheduleDateArgumentFormatter : BasicArgumentFormatterNoLength
    {
        public ScheduleDateArgumentFormatter(int order):base(order,false)
        {
        }

        public override object Parse(string data)
        {
            // The year byte is used as given, so "18" is hex 0x18, which is year 24, not 2024.
            return new DateTime(int.Parse(data.Substring(0, 2), NumberStyles.HexNumber),
                                                           int.Parse(data.Substring(2, 2), NumberStyles.HexNumber),
                                                           int.Parse(data.Substring(4, 2), NumberStyles.HexNumber),
                                                           0, 0, 0);
        }
 
        public override string Convert(object data)
        {
             var d = (DateTime)data;
             // Convert writes a two-digit year but Parse reads it back as years 0–99, so a round
             // trip does not restore the century.
             return String.Format("{0:X2}{1:X2}{2:X2}", int.Parse(d.ToString("yy")), d.Month, d.Day);
        }

    }

    
}
