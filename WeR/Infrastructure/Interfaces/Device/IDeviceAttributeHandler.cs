namespace WeR.Infrastructure.Interfaces.Device
{
    /// <summary>
    /// Reads the hex attribute fields of a device's release record.
    /// </summary>
    public interface IDeviceAttributeHandler
    {
        /// <returns>the two-digit hex sub version, or null when the device gives none</returns>
        int? ParseDeviceAttributeSubversionValue(string value);

        /// <returns>the hex value of length digits (below range), or null when the device gives none</returns>
        int? ParseAttributeHexdecimalValue(string value, int length, int range);
    }
}
