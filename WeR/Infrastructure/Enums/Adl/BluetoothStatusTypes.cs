namespace WeR.Infrastructure.Enums.Adl
{
    /// <summary>
    /// The Bluetooth status a mobile application reports.
    /// </summary>
    public enum BluetoothStatusTypes
    {
        On
    }
}
