using System.Collections.Generic;

namespace WeR.Infrastructure.Interfaces.Panel
{
    /// <summary>
    /// Data access for panels' devices.
    /// </summary>
    public interface IDevicesDataManagerAdl
    {
        /// <returns>0 when no panel has the account</returns>
        int GetPanelId(string panelAccount);

        List<string> GetMobilePhoneNumbersInLocalFormat(string panelAccount);
    }
}
