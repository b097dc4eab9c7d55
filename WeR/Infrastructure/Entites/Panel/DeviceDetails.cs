/*
 * Holds only a device's label, exposed through the details interface.
 */
using WeR.Infrastructure.Interfaces.Panel;

namespace WeR.Infrastructure.Entites.Panel
{
    public class DeviceDetails : IDeviceDetails
    {
        public string DeviceLabel { get; set; }
    }
}
