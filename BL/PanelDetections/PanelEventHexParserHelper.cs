/*
 * Converts a hex level string to an int, mapping "FE" to -1 and "FF" to null.
 */
using System.Globalization;

namespace BL.PanelDetections;

public class PanelEventHexParserHelper
{
    public static int? ParseHexLevel(string val) =>
        val switch
        {
            "FE" => -1,
            "FF" => null,
            _ => int.Parse(val, NumberStyles.HexNumber)
        };
}
