namespace WeR.Infrastructure.Interfaces.Panel
{
    /// <summary>
    /// The stored details of one device of a panel.
    /// </summary>
    public interface IDeviceDetails
    {
        string DeviceLabel { get; set; }
    }
}
