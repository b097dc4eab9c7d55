/*
 * Maps vendors between the database and objects built by the container. Both read paths go through
 * ReadVendor, which fills one vendor with its row, its per-language names and its account statuses
 * over a single connection. AddOrUpdateVendor writes the row, replaces all of its names and
 * statuses, then reads the vendor back so the caller gets what was stored. Settings live in extra
 * VendorTbl columns and are read and written on their own, apart from the vendor.
 * GetVendorIdByAccountId links an account to its vendor through CpTbl.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using WeR.Infrastructure.Infrastructure.Ioc;
using WeR.Infrastructure.Interfaces.Vendors;

namespace WeR.DataAccess
{
    /// <summary>
    /// Vendors (VendorTbl) with their names (VendorNameTbl), account statuses (AccountStatusTbl) and
    /// settings, into the objects the container gives for them.
    /// </summary>
    public class VendorsDal : DataAccessBase, IVendorsDal
    {
        public int GetVendorIdByAccountId(string accountId)
        {
            // Looks up the account's vendor in CpTbl.
            var value = ExecuteScalar("SELECT VendorId FROM CpTbl WHERE Account = @account", ("@account", accountId));
            // A null result gives 0 instead of an exception.
            return value == null ? 0 : Convert.ToInt32(value);
        }

        public IVendor GetVendor(int vendorId, bool throwIfNotFound)
        {
            var vendor = ReadVendor("VendorId", vendorId);
            // With throwIfNotFound false, a missing vendor comes back as null.
            if (vendor == null && throwIfNotFound)
            {
                throw new KeyNotFoundException($"No vendor has the id {vendorId}");
            }

            return vendor;
        }

        public IVendor GetVendorByExternalId(string vendorExternalId)
        {
            // Returns null when no vendor has this external id; nothing is thrown.
            return ReadVendor("VendorExternalId", vendorExternalId);
        }

        public IVendor AddOrUpdateVendor(IVendor vendor)
        {
            using (var connection = OpenConnection())
            {
                // One parameter set serves both statements; the INSERT does not use @vendorId.
                var vendorParameters = new (string Name, object Value)[] { ("@vendorId", vendor.VendorId), ("@vendorName", vendor.VendorName), ("@vendorExternalId", vendor.VendorExternalId) };
                if (vendor.IsNew)
                {
                    // SCOPE_IDENTITY gives the new row's id as a decimal, which Convert.ToInt32
                    // turns into an int. Storing it on the vendor is what lets the name and status
                    // rows below point at the new row. For example, if the insert gets id 12,
                    // every later statement here uses 12.
                    vendor.VendorId = Convert.ToInt32(CreateCommand(connection,
                        "INSERT INTO VendorTbl (VendorName, VendorExternalId) VALUES (@vendorName, @vendorExternalId); SELECT SCOPE_IDENTITY();",
                        vendorParameters).ExecuteScalar());
                }
                else
                {
                    CreateCommand(connection, "UPDATE VendorTbl SET VendorName = @vendorName, VendorExternalId = @vendorExternalId WHERE VendorId = @vendorId", vendorParameters).ExecuteNonQuery();
                }

                // Names are replaced, not merged: all stored names are deleted, then each entry in
                // VendorNames is written, so a language dropped from the object is dropped from
                // the table. For a new vendor the delete removes nothing.
                CreateCommand(connection, "DELETE FROM VendorNameTbl WHERE VendorId = @vendorId", ("@vendorId", vendor.VendorId)).ExecuteNonQuery();
                foreach (var name in vendor.VendorNames)
                {
                    // Each entry's key is written as the language id and its value as the name.
                    CreateCommand(connection, "INSERT INTO VendorNameTbl (VendorId, LanguageId, Name) VALUES (@vendorId, @languageId, @name)",
                        ("@vendorId", vendor.VendorId), ("@languageId", name.Key), ("@name", name.Value)).ExecuteNonQuery();
                }

                // Account statuses follow the same replace-all rule as the names.
                CreateCommand(connection, "DELETE FROM AccountStatusTbl WHERE VendorId = @vendorId", ("@vendorId", vendor.VendorId)).ExecuteNonQuery();
                foreach (var status in vendor.AccountStatuses)
                {
                    CreateCommand(connection,
                        "INSERT INTO AccountStatusTbl (VendorId, KeyId, DisplayName, Description, IsDefault) VALUES (@vendorId, @keyId, @displayName, @description, @isDefault)",
                        ("@vendorId", vendor.VendorId), ("@keyId", status.KeyId), ("@displayName", status.DisplayName), ("@description", status.Description), ("@isDefault", status.IsDefault)).ExecuteNonQuery();
                }
            }

            // Reads the vendor back and returns a new object, not the one passed in. With
            // throwIfNotFound true, a row that is gone by now raises an exception instead of
            // returning null.
            return GetVendor(vendor.VendorId, true);
        }

        public IVendorSettings GetVendorSettings(int vendorId)
        {
            // Both objects come from the container before the query runs, so a vendor with no row,
            // or with NULL columns, still yields a settings object holding its resolved defaults.
            var vendorSettings = IocManager.Instance.Resolve<IVendorSettings>();
            vendorSettings.PhoneRegistrationSettings = IocManager.Instance.Resolve<IPhoneRegistrationSettings>();
            using var connection = OpenConnection();
            using var command = CreateCommand(connection,
                "SELECT PasswordPolicy, PanelTimeZoneChangeInterval, PhoneRegistrationSettings FROM VendorTbl WHERE VendorId = @vendorId", ("@vendorId", vendorId));
            var reader = command.ExecuteReader();
            if (reader.Read())
            {
                // Each NULL column leaves the matching property at its resolved value.
                if (!reader.IsDBNull(0))
                {
                    vendorSettings.PasswordPolicy = reader.GetString(0);
                }

                if (!reader.IsDBNull(1))
                {
                    vendorSettings.PanelTimeZoneChangeInterval = reader.GetInt32(1);
                }

                if (!reader.IsDBNull(2))
                {
                    // PopulateObject writes the JSON into the existing phone settings object, so
                    // properties absent from the JSON keep their resolved values.
                    JsonConvert.PopulateObject(reader.GetString(2), vendorSettings.PhoneRegistrationSettings);
                }
            }

            reader.Close();
            return vendorSettings;
        }

        public void AddOrUpdateVendorSettings(IVendorSettings vendorSettings, int vendorId)
        {
            // This is only an UPDATE and creates no VendorTbl row, so for an unknown vendorId
            // nothing is stored. Null phone settings are passed as null, which GetVendorSettings
            // reads back as the resolved defaults.
            ExecuteNonQuery("UPDATE VendorTbl SET PasswordPolicy = @passwordPolicy, PanelTimeZoneChangeInterval = @panelTimeZoneChangeInterval, " +
                "PhoneRegistrationSettings = @phoneRegistrationSettings WHERE VendorId = @vendorId",
                ("@passwordPolicy", vendorSettings.PasswordPolicy),
                ("@panelTimeZoneChangeInterval", vendorSettings.PanelTimeZoneChangeInterval),
                ("@phoneRegistrationSettings", vendorSettings.PhoneRegistrationSettings == null ? null : JsonConvert.SerializeObject(vendorSettings.PhoneRegistrationSettings)),
                ("@vendorId", vendorId));
        }

        /// <returns>the vendor whose column holds the value, or null</returns>
        private static IVendor ReadVendor(string column, object value)
        {
            // One connection serves all three queries. Each reader is closed before the next
            // command runs, because a SQL Server connection without multiple active result sets
            // allows only one open reader at a time.
            using var connection = OpenConnection();
            IVendor vendor;
            // Only the literal column names VendorId and VendorExternalId reach this
            // interpolation, from GetVendor and GetVendorByExternalId; the value looked up is a
            // parameter.
            using (var command = CreateCommand(connection, $"SELECT VendorId, VendorName, VendorExternalId FROM VendorTbl WHERE {column} = @value", ("@value", value)))
            {
                var reader = command.ExecuteReader();
                // With no row, the method returns null before anything is resolved from the
                // container, and the name and status queries never run.
                if (!reader.Read())
                {
                    reader.Close();
                    return null;
                }

                vendor = IocManager.Instance.Resolve<IVendor>();
                vendor.VendorId = reader.GetInt32(0);
                // A NULL name or external id becomes null on the vendor.
                vendor.VendorName = reader.IsDBNull(1) ? null : reader.GetString(1);
                vendor.VendorExternalId = reader.IsDBNull(2) ? null : reader.GetString(2);
                reader.Close();
            }

            using (var command = CreateCommand(connection, "SELECT LanguageId, Name FROM VendorNameTbl WHERE VendorId = @vendorId", ("@vendorId", vendor.VendorId)))
            {
                var reader = command.ExecuteReader();
                while (reader.Read())
                {
                    // Each row is added to VendorNames, keyed by its language id.
                    vendor.VendorNames.AddOrUpdate(reader.GetInt32(0), reader.GetString(1));
                }

                reader.Close();
            }

            // ORDER BY KeyId makes the statuses arrive in key order.
            using (var command = CreateCommand(connection, "SELECT KeyId, DisplayName, Description, IsDefault FROM AccountStatusTbl WHERE VendorId = @vendorId ORDER BY KeyId", ("@vendorId", vendor.VendorId)))
            {
                var reader = command.ExecuteReader();
                while (reader.Read())
                {
                    var status = IocManager.Instance.Resolve<IAccountStatus>();
                    status.KeyId = reader.GetInt32(0);
                    status.DisplayName = reader.IsDBNull(1) ? null : reader.GetString(1);
                    status.Description = reader.IsDBNull(2) ? null : reader.GetString(2);
                    // A NULL IsDefault counts as false.
                    status.IsDefault = !reader.IsDBNull(3) && reader.GetBoolean(3);
                    vendor.AccountStatuses.AddOrUpdate(status);
                }

                reader.Close();
            }

            return vendor;
        }
    }
}
