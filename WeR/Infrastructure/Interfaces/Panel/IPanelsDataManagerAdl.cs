using System.Collections.Generic;
using LORRITOR.Zeus.Core.Model.Enums;
using WeR.Infrastructure.Entites.Account;
using WeR.Infrastructure.Entites.Panel;

namespace WeR.Infrastructure.Interfaces.Panel
{
    /// <summary>
    /// Data access for panels and their accounts.
    /// </summary>
    public interface IPanelsDataManagerAdl
    {
        /// <returns>null when no panel has the id</returns>
        UserAccount GetUserAccount(int panelId);

        /// <returns>null when no panel has the account</returns>
        int? GetPanelIdByAccountIdentifier(string accountIdentifier);

        /// <returns>the panels of the ids given that are online</returns>
        List<int> GetPanelsInOnlineState(List<int> panelIds);

        /// <summary> Records the time zone of the account's resident. </summary>
        void SetResidentTimeZone(string accountIdentifier, int timeZoneId);

        /// <returns>null when no panel has the account</returns>
        PanelHardwareServicePackage GetPanelHardwareServicePackageId(string accountIdentifier);

        /// <returns>null when no panel has the account</returns>
        UserAccount GetUserAccount(string panelAccount);

        /// <returns>null when the panel has no sensitivity set</returns>
        decimal? GetPanelAbnormalActivitySensitivity(int panelId);

        /// <returns>null when the panel has no install state</returns>
        AdlExpressInstallStatusEnum? GetPanelInstallState(int panelId);

        void UpdatePanelInstallState(int panelId, AdlExpressInstallStatusEnum installState);

        /// <param name="deviceIdentifier">null for any identifier</param>
        /// <returns>null when the panel has no such device</returns>
        IDeviceDetails GetDeviceDetails(int panelId, int deviceNumber, int deviceFamily, string deviceIdentifier);

        /// <returns>None when the panel has no package</returns>
        PanelServicePackages GetPanelServicePackage(int panelId);

        /// <returns>the security zone settings of the panel's devices that have any</returns>
        List<IDefaultSecurityZone> GetDefaultSecurityZone(string panelId);

        /// <returns>null when no panel has the id</returns>
        IPanelData GetPanelDataFromDb(int panelId);
    }
}
