using System;
using LORRITOR.Zeus.Core.Model.Enums;
using WeR.Infrastructure.Entites.Panel;
using WeR.Infrastructure.Interfaces.Panel;

namespace WeR.DataAccess
{
    public class PanelsDataManagerAdl : DataAccessBase, IPanelsDataManagerAdl
    {
        public int? GetPanelIdByAccountIdentifier(string accountIdentifier)
        {
            using var connection = OpenConnection();
            using var command = CreateCommand(connection, "SELECT CpId FROM CpTbl WHERE Account = @account", ("@account", accountIdentifier));
            var panelId = command.ExecuteScalar();
            return panelId == null ? null : Convert.ToInt32(panelId);
        }

        public UserAccount GetUserAccount(int panelId)
        {
            using var connection = OpenConnection();
            using var command = CreateCommand(connection, "SELECT ServicePackageCode FROM UserAccountTbl WHERE CpId = @panelId", ("@panelId", panelId));
            var reader = command.ExecuteReader();
            var userAccount = reader.Read() ? new UserAccount { ServicePackageCode = reader.IsDBNull(0) ? null : reader.GetString(0) } : null;
            reader.Close();
            return userAccount;
        }

        /// <summary> Null when no panel has the account. </summary>
        public PanelHardwareServicePackage GetPanelHardwareServicePackageId(string accountIdentifier)
        {
            using var connection = OpenConnection();
            using var command = CreateCommand(connection, "SELECT ControlPanelServicePackageId FROM CpTbl WHERE Account = @account", ("@account", accountIdentifier));
            var reader = command.ExecuteReader();
            var servicePackage = reader.Read()
                ? new PanelHardwareServicePackage { Account = accountIdentifier, PanelServicePackage = reader.IsDBNull(0) ? PanelServicePackages.None : (PanelServicePackages)reader.GetInt32(0) }
                : null;
            reader.Close();
            return servicePackage;
        }
    }
}
