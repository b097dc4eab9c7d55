using System;
using System.Collections.Generic;
using LORRITOR.Zeus.Core.Model.Enums;
using WeR.Infrastructure.Entites.Account;
using WeR.Infrastructure.Entites.Panel;
using WeR.Infrastructure.Enums;
using WeR.Infrastructure.Interfaces.Panel;

namespace WeR.DataAccess
{
    public class PanelsDataManagerAdl : DataAccessBase, IPanelsDataManagerAdl
    {
        public UserAccount GetUserAccount(string panelAccount)
        {
            using var connection = OpenConnection();
            var reader = CreateCommand(connection,
                "SELECT DeviceType, ServicePackageCode, ServiceProviderAccountNumber, PanelSerialNumber, ServiceProviderSerialNumber FROM CpTbl WHERE Account = @account",
                ("@account", panelAccount)).ExecuteReader();
            try
            {
                if (!reader.Read())
                {
                    return null;
                }

                return new UserAccount
                {
                    DeviceType = reader.IsDBNull(0) ? null : (PanelDeviceTypes)reader.GetInt32(0),
                    ServicePackageCode = reader.IsDBNull(1) ? null : reader.GetString(1),
                    ServiceProviderAccountNumber = reader.IsDBNull(2) ? null : reader.GetString(2),
                    PanelSerialNumber = reader.IsDBNull(3) ? null : reader.GetString(3),
                    ServiceProviderSerialNumber = reader.IsDBNull(4) ? null : reader.GetString(4)
                };
            }
            finally
            {
                reader.Close();
            }
        }

        public decimal? GetPanelAbnormalActivitySensitivity(int panelId)
        {
            var value = ExecuteScalar("SELECT AbnormalActivitySensitivity FROM CpTbl WHERE CpId = @panelId", ("@panelId", panelId));
            return value == null ? null : Convert.ToDecimal(value);
        }

        public AdlExpressInstallStatusEnum? GetPanelInstallState(int panelId)
        {
            var value = ExecuteScalar("SELECT InstallState FROM CpTbl WHERE CpId = @panelId", ("@panelId", panelId));
            return value == null ? null : (AdlExpressInstallStatusEnum)Convert.ToInt32(value);
        }

        public void UpdatePanelInstallState(int panelId, AdlExpressInstallStatusEnum installState)
        {
            ExecuteNonQuery("UPDATE CpTbl SET InstallState = @installState WHERE CpId = @panelId", ("@installState", (int)installState), ("@panelId", panelId));
        }

        public UserAccount GetUserAccount(int panelId)
        {
            using var connection = OpenConnection();
            var reader = CreateCommand(connection,
                "SELECT DeviceType, ServicePackageCode, ServiceProviderAccountNumber, PanelSerialNumber, ServiceProviderSerialNumber FROM CpTbl WHERE CpId = @panelId",
                ("@panelId", panelId)).ExecuteReader();
            try
            {
                if (!reader.Read())
                {
                    return null;
                }

                return new UserAccount
                {
                    DeviceType = reader.IsDBNull(0) ? null : (PanelDeviceTypes)reader.GetInt32(0),
                    ServicePackageCode = reader.IsDBNull(1) ? null : reader.GetString(1),
                    ServiceProviderAccountNumber = reader.IsDBNull(2) ? null : reader.GetString(2),
                    PanelSerialNumber = reader.IsDBNull(3) ? null : reader.GetString(3),
                    ServiceProviderSerialNumber = reader.IsDBNull(4) ? null : reader.GetString(4)
                };
            }
            finally
            {
                reader.Close();
            }
        }

        public int? GetPanelIdByAccountIdentifier(string accountIdentifier)
        {
            var value = ExecuteScalar("SELECT CpId FROM CpTbl WHERE Account = @account", ("@account", accountIdentifier));
            return value == null ? null : Convert.ToInt32(value);
        }

        public List<int> GetPanelsInOnlineState(List<int> panelIds)
        {
            var onlinePanelIds = new List<int>();
            if (panelIds.Count == 0)
            {
                return onlinePanelIds;
            }

            var parameters = panelIds.Select((panelId, i) => ($"@panelId{i}", (object)panelId)).ToArray();
            using var connection = OpenConnection();
            var reader = CreateCommand(connection, $"SELECT CpId FROM CpTbl WHERE IsOnline = 1 AND CpId IN ({string.Join(", ", parameters.Select(o => o.Item1))})", parameters).ExecuteReader();
            while (reader.Read())
            {
                onlinePanelIds.Add(reader.GetInt32(0));
            }

            reader.Close();
            return onlinePanelIds;
        }

        public void SetResidentTimeZone(string accountIdentifier, int timeZoneId)
        {
            ExecuteNonQuery("UPDATE CpTbl SET TimeZoneId = @timeZoneId WHERE Account = @account", ("@timeZoneId", timeZoneId), ("@account", accountIdentifier));
        }

        public PanelServicePackages GetPanelServicePackage(int panelId)
        {
            var value = ExecuteScalar("SELECT ControlPanelServicePackageId FROM CpTbl WHERE CpId = @panelId", ("@panelId", panelId));
            return value == null ? PanelServicePackages.None : (PanelServicePackages)Convert.ToInt32(value);
        }

        public List<IDefaultSecurityZone> GetDefaultSecurityZone(string panelId)
        {
            var securityZones = new List<IDefaultSecurityZone>();
            using var connection = OpenConnection();
            var reader = CreateCommand(connection, "SELECT DeviceRowId, ClearPossibleFall FROM AdlDefaultSecurityZoneTbl WHERE CpId = @panelId", ("@panelId", panelId)).ExecuteReader();
            while (reader.Read())
            {
                securityZones.Add(new AdlDefaultSecurityZone { DbRowId = reader.GetInt32(0), ClearPossibleFall = reader.GetBoolean(1) });
            }

            reader.Close();
            return securityZones;
        }

        public IPanelData GetPanelDataFromDb(int panelId)
        {
            using var connection = OpenConnection();
            var reader = CreateCommand(connection, "SELECT ActivityReportInterval, PeriodicTestPeriod FROM CpTbl WHERE CpId = @panelId", ("@panelId", panelId)).ExecuteReader();
            try
            {
                return reader.Read()
                    ? new AdlPanelData { ActivityReportInterval = reader.IsDBNull(0) ? null : reader.GetInt32(0), PeriodicTestPeriod = reader.IsDBNull(1) ? null : reader.GetInt32(1) }
                    : null;
            }
            finally
            {
                reader.Close();
            }
        }

        public PanelHardwareServicePackage GetPanelHardwareServicePackageId(string accountIdentifier)
        {
            using var connection = OpenConnection();
            var reader = CreateCommand(connection, "SELECT ControlPanelServicePackageId, DeviceType FROM CpTbl WHERE Account = @account", ("@account", accountIdentifier)).ExecuteReader();
            try
            {
                return reader.Read()
                    ? new PanelHardwareServicePackage
                    {
                        Account = accountIdentifier,
                        PanelServicePackage = reader.IsDBNull(0) ? PanelServicePackages.None : (PanelServicePackages)reader.GetInt32(0),
                        DeviceType = reader.IsDBNull(1) ? default : (PanelDeviceTypes)reader.GetInt32(1)
                    }
                    : null;
            }
            finally
            {
                reader.Close();
            }
        }

        public IDeviceDetails GetDeviceDetails(int panelId, int deviceNumber, int deviceFamily, string deviceIdentifier)
        {
            using var connection = OpenConnection();
            var reader = CreateCommand(connection,
                "SELECT Label FROM AdlDeviceTbl WHERE CpId = @panelId AND DeviceId = @deviceNumber AND DeviceFamily = @deviceFamily " +
                "AND (@deviceIdentifier IS NULL OR DeviceIdentifier = @deviceIdentifier)",
                ("@panelId", panelId), ("@deviceNumber", deviceNumber), ("@deviceFamily", deviceFamily), ("@deviceIdentifier", deviceIdentifier)).ExecuteReader();
            try
            {
                return reader.Read() ? new DeviceDetails { DeviceLabel = reader.IsDBNull(0) ? null : reader.GetString(0) } : null;
            }
            finally
            {
                reader.Close();
            }
        }
    }
}
