using System.Collections.Generic;
using WeR.Infrastructure.Entites.ADL;
using WeR.Infrastructure.Enums.AdlEventModel;
using WeR.Infrastructure.Interfaces.Device;
using WeR.Infrastructure.Interfaces.Notification;

namespace WeR.Infrastructure.Interfaces.Panel
{
    /// <summary>
    /// Data access for panels' devices.
    /// </summary>
    public interface IDevicesDataManagerAdl
    {
        IEnumerable<AdlDevice> GetDevices(string accountIdentifier, int panelId);

        /// <summary> The panel's devices of the filter's families, with their associations. </summary>
        IEnumerable<AdlDevice> GetDevices(string accountIdentifier, int panelId, AdlDevicesFilter filter);

        /// <returns>0 when no panel has the account</returns>
        int GetPanelId(string panelAccount);

        List<string> GetMobilePhoneNumbersInLocalFormat(string panelAccount);

        /// <returns>the account of the panel the phone is paired with, or null</returns>
        string GetAccountNumberByMobilePhone(MobilePhoneNumberDto mobilePhone);

        /// <returns>null when the panel has no such device</returns>
        AdlDevice GetDeviceByPanelDeviceNumberFamily(int panelId, int deviceFamily, int deviceNumber);

        /// <summary> Stores the values of the state that are set. </summary>
        void SaveDeviceState(IDeviceState deviceState);

        void SaveDeviceAttributeData(int panelId, int deviceFamily, int deviceNumber, PanelInformationRecordAttributeTypeEnum attributeType, string value);

        void UpdateProductionInformation(string panelAccount, string serialNumber, int pcbRevision, string bomRevision, SupportIndicators supportIndication, int radioFrequency, int productionLine, int productionWeek, int productionYear);
    }
}
