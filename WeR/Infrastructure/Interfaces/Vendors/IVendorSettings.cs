/*
 * A vendor's password policy held as a string, its phone registration settings and its time-zone
 * change interval.
 */
namespace WeR.Infrastructure.Interfaces.Vendors
{
    public interface IVendorSettings
    {
        string PasswordPolicy { get; set; }

        IPhoneRegistrationSettings PhoneRegistrationSettings { get; set; }

        int PanelTimeZoneChangeInterval { get; set; }
    }
}
