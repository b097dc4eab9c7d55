using System.Collections.Generic;
using WeR.Infrastructure.Entites.ADL;
using WeR.Infrastructure.Interfaces.Notification;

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

        /// <returns>the account of the panel the phone is paired with, or null</returns>
        string GetAccountNumberByMobilePhone(MobilePhoneNumberDto mobilePhone);
    }
}
