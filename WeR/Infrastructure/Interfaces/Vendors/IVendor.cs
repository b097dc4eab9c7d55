namespace WeR.Infrastructure.Interfaces.Vendors
{
    /// <summary>
    /// A vendor: its names by language and the statuses its accounts can hold.
    /// </summary>
    public interface IVendor
    {
        /// <summary>
        /// A vendor that has not been saved yet, and so has no id.
        /// </summary>
        bool IsNew { get; }

        int VendorId { get; set; }

        string VendorName { get; set; }

        string VendorExternalId { get; set; }

        IVendorNames VendorNames { get; }

        IAccountStatuses AccountStatuses { get; }

        /// <summary>
        /// Runs every vendor and account-status validator; the first that fails throws.
        /// </summary>
        void ValidateBeforeSave();
    }
}
