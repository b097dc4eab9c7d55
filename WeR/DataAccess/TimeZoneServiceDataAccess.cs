/*
 * Finds a panel's time zone by account or by panel id, and manages which time zones each vendor
 * may use in VendorTimeZoneTbl. Time zones are only ever added for a vendor, never removed.
 */
using System;
using System.Collections.Generic;
using WeR.Infrastructure.Interfaces.TimeZone;
using WeR.Infrastructure.TimeZone;

namespace WeR.DataAccess
{
    public class TimeZoneServiceDataAccess : DataAccessBase, ITimeZoneServiceDataAccess
    {
        /// <summary> Accounts are eight digits, so the number is matched with its leading zeros. </summary>
        public int? GetPanelTimeZoneIdByPanelAccount(int panelAccount)
        {
            // Example: account 1234 is sent as "00001234". D8 pads to at least eight digits and
            // does not cut longer numbers.
            var value = ExecuteScalar("SELECT TimeZoneId FROM CpTbl WHERE Account = @account", ("@account", panelAccount.ToString("D8")));
            // Null means no time zone was found, so callers must handle a missing value.
            return value == null ? null : Convert.ToInt32(value);
        }

        public int? GetPanelTimeZoneId(int panelId)
        {
            var value = ExecuteScalar("SELECT TimeZoneId FROM CpTbl WHERE CpId = @panelId", ("@panelId", panelId));
            return value == null ? null : Convert.ToInt32(value);
        }

        public bool CheckTimeZoneForVendor(int vendorId, int timeZoneId)
        {
            // Checks only whether the pair exists. A null result means the time zone is not
            // allowed for the vendor.
            return ExecuteScalar("SELECT 1 FROM VendorTimeZoneTbl WHERE VendorId = @vendorId AND TimeZoneId = @timeZoneId", ("@vendorId", vendorId), ("@timeZoneId", timeZoneId)) != null;
        }

        public void AddOrUpdateTimeZonesForVendor(int vendorId, List<TimeZoneDto> timeZones)
        {
            // A null list adds nothing. Each pair is inserted only if it is not there yet, so
            // repeated or duplicate ids add one row each.
            foreach (var timeZone in timeZones ?? new List<TimeZoneDto>())
            {
                ExecuteNonQuery("INSERT INTO VendorTimeZoneTbl (VendorId, TimeZoneId) SELECT @vendorId, @timeZoneId " +
                    "WHERE NOT EXISTS (SELECT 1 FROM VendorTimeZoneTbl WHERE VendorId = @vendorId AND TimeZoneId = @timeZoneId)",
                    ("@vendorId", vendorId), ("@timeZoneId", timeZone.TimeZoneId));
            }
        }
    }
}
