using WeR.Infrastructure.Interfaces.Notification;

namespace WeR.Infrastructure.Interfaces.Device
{
    /// <summary>
    /// A mobile device paired with a panel's account.
    /// </summary>
    public interface IDeviceAdl
    {
        MobilePhoneNumberDto MobilePhoneNumber { get; }
    }
}
