/*
 * An interface with no members.
 */
namespace WeR.Infrastructure.Interfaces.Vendors
{
    public interface IVendorSettingsNotificationsSettings
    {
    }
}
