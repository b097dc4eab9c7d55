/*
 * Carries an ADL message's model, panel account and protocol version, and works out the panel
 * device type on demand. A value given through the setter is returned as is. Otherwise the type is
 * read from the account fetched through the IoC-resolved panel data manager, and is then cached.
 */
using System;
using WeR.Infrastructure.Entites.Account;
using WeR.Infrastructure.Enums;
using WeR.Infrastructure.Infrastructure.Ioc;
using WeR.Infrastructure.Interfaces.AdlEventModel;
using WeR.Infrastructure.Interfaces.Panel;

namespace BL.PanelDetections.Alert
{
    [Serializable]
    public class BaseADLMessage : IBaseADLMessage
    {
        public int model { get; set; }
        public string panelAccount { get; set; }
        public int protocolVersion { get; set; }
        private PanelDeviceTypes? _panelDeviceType;
        public PanelDeviceTypes PanelDeviceType
        {
            get
            {
                if (_panelDeviceType.HasValue)
                {
                    return _panelDeviceType.Value;
                }

                // Generic is returned without caching when the account is blank or the lookup
                // throws, so a later read tries the lookup again.
                if (!string.IsNullOrWhiteSpace(panelAccount))
                {
                    try
                    {
                        var account = IocManager.Instance.Resolve<IPanelsDataManagerAdl>().GetUserAccount(panelAccount);
                        _panelDeviceType = account.DeviceType;
                        return _panelDeviceType.Value;
                    }
                    catch (Exception)
                    {
                        return PanelDeviceTypes.Generic;
                    }
                }

                return PanelDeviceTypes.Generic;
            }
            set => _panelDeviceType = value;
        }
    }
}
