namespace WeR.Infrastructure.Interfaces.Settings.Adl
{
    public interface IActiveEmergencyCallVendorSettings
    {
        bool EnableCall { get; set; }

        string PhoneNumber { get; set; }

        bool AllowChangesNotByAdmin { get; set; }

        string[] AllowChangesBy { get; }
    }
}
