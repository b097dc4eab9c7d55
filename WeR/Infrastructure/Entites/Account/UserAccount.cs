using WeR.Infrastructure.Enums;

namespace WeR.Infrastructure.Entites.Account
{
    /// <summary>
    /// A panel's account as the panel store keeps it.
    /// </summary>
    public class UserAccount
    {
        public PanelDeviceTypes? DeviceType { get; set; }
        public string ServicePackageCode { get; set; }
        public string ServiceProviderAccountNumber { get; set; }
        public string PanelSerialNumber { get; set; }
        public string ServiceProviderSerialNumber { get; set; }
    }
}
