using System.Globalization;
using WeR.Infrastructure.Interfaces.Device;

namespace BL.PanelDetections.Alert
{
    /// <summary>
    /// A device's attribute field is hex; a field of all 'F's (the highest value of its length)
    /// means the device does not give it.
    /// </summary>
    public class DeviceAttributeHandler : IDeviceAttributeHandler
    {
        public int? ParseDeviceAttributeSubversionValue(string value)
        {
            return ParseAttributeHexdecimalValue(value, 2, 256);
        }

        public int? ParseAttributeHexdecimalValue(string value, int length, int range)
        {
            if (value == null || value.Length != length || !int.TryParse(value, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var result) || result >= range - 1)
            {
                return null;
            }

            return result;
        }
    }
}
