using System;
using System.Collections.Generic;
using System.Data;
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

        void UpdatePanelVersionInformation(string panelAccount, int majorVersion, int minorVersion, int microVersion, int buildVersion, int subVersion, int subBuildVersion);

        void UpdateTimeZoneSupport(string panelAccount, bool isSupported);

        void UpdateLastMessageReceivedUtcInCpTbl(string panelAccount, DateTime receivedUtc);

        void UpdateLastActivityFileReceivedUtcInCpTbl(int panelId, DateTime receivedUtc);

        /// <summary> Keeps where and when the latest of the raw activities (as bulk-copied) was. </summary>
        void UpdateRawActivitiesLastLocation(int panelId, DataTable rawActivities);

        /// <returns>the panel's stored file of that name, or the file stored now</returns>
        IPanelFileSaveResult SavePanelFileDetails(int panelId, string account, string fileName, byte[] content, DateTime createdUtc);

        /// <returns>the time of the panel's latest stored activity, local and UTC</returns>
        PanelLatestDetection GetLatestDetectionForPanel(int panelId);

        /// <returns>null when the panel has no data-lost period</returns>
        IDataLostPeriod GetPanelLatestDataLostPeriod(int panelId);

        /// <summary> Adds the period (Id 0) or updates it. </summary>
        void SaveDataLostPeriod(IDataLostPeriod dataLostPeriod);

        /// <summary>
        /// Opens an out-of-home period; when the panel's period is open already, a start within
        /// minutesToOverride of its start (or an override) moves its start instead.
        /// </summary>
        void UpdateOrCreateOOHRecord(int panelId, int deviceId, DateTime startedUtc, DateTime started, bool isOverride, int? minutesDelta, int minutesToOverride);

        /// <summary>
        /// Closes the panel's open out-of-home period at the end time (now on the panel's clock when
        /// none is given); when the period is closed already, an end within minutesToOverride of its
        /// end (or an override) moves its end instead.
        /// </summary>
        void GetLastRowAndCloseIfNeeded(int panelId, bool isRestored, DateTime? endTime, DateTime? endTimeUtc, int? minutesDelta, bool isOverride, int minutesToOverride, int timezoneOffset);

        /// <summary>
        /// Adds the periods of an activity file; a period that starts within minutesToOverride of a
        /// stored one of the panel replaces it.
        /// </summary>
        void SaveNewPanelOutOfHomeRecords(IOutOfHomeRecord[] records, int minutesToOverride);
    }
}
