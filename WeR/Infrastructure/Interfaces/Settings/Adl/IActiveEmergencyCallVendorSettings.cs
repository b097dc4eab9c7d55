/*
 * An interface with no members.
 */
namespace WeR.Infrastructure.Interfaces.Settings.Adl
{
    public interface IActiveEmergencyCallVendorSettings
    {
    }
}
