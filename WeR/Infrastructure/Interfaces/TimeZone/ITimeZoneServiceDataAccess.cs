namespace WeR.Infrastructure.Interfaces.TimeZone
{
    /// <summary>
    /// Data access for the time zones of panels and vendors.
    /// </summary>
    public interface ITimeZoneServiceDataAccess
    {
        /// <returns>null when the panel has no time zone</returns>
        int? GetPanelTimeZoneIdByPanelAccount(int panelAccount);

        /// <returns>null when the panel has no time zone</returns>
        int? GetPanelTimeZoneId(int panelId);

        bool CheckTimeZoneForVendor(int vendorId, int timeZoneId);
    }
}
