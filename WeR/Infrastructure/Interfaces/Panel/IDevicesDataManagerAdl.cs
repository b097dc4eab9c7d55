using System.Collections.Generic;
using WeR.Infrastructure.Entites.ADL;
using WeR.Infrastructure.Enums.AdlEventModel;
using WeR.Infrastructure.Interfaces.Device;

namespace WeR.Infrastructure.Interfaces.Panel
{
    /// <summary>
    /// Data access for panels' devices.
    /// </summary>
    public interface IDevicesDataManagerAdl
    {
        IEnumerable<AdlDevice> GetDevices(string accountIdentifier, int panelId);

        /// <returns>0 when no panel has the account</returns>
        int GetPanelId(string panelAccount);

        List<string> GetMobilePhoneNumbersInLocalFormat(string panelAccount);

        /// <returns>the devices of the account's panel in the filter's families</returns>
        IEnumerable<AdlDevice> GetDevices(string accountIdentifier, int panelId, AdlDevicesFilter filter);

        /// <returns>null when the panel has no such device</returns>
        AdlDevice GetDeviceByPanelDeviceNumberFamily(int panelId, int deviceFamily, int deviceNumber);

        /// <summary> Stores the values of the state that are set. </summary>
        void SaveDeviceState(IDeviceState deviceState);

        void SaveDeviceAttributeData(int panelId, int deviceFamily, int deviceNumber, PanelInformationRecordAttributeTypeEnum attributeType, string value);

        void UpdateProductionInformation(string panelAccount, string serialNumber, int pcbRevision, string bomRevision, SupportIndicators supportIndication, int radioFrequency, int productionLine, int productionWeek, int productionYear);
    }
}
