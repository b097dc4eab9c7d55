/*
 * Holds the raw alert id and attribute collection of an alert already stored, in the form the data
 * layer returns for comparison with incoming messages.
 */
using System;
using WeR.Infrastructure.Infrastructure.Ioc;
using WeR.Infrastructure.Interfaces.AdlEventModel;
using WeR.Infrastructure.Interfaces.Panel;

namespace BL.PanelDetections.Alert
{
    public class ExistingAlertAttributes : IExistingAlertAttributes
    {
        #region constructors
        public ExistingAlertAttributes()
        {
            // The collection comes from the IoC container, and its private setter means outside
            // code can only change its contents, not replace it.
            AlertAttributes = IocManager.Instance.Resolve<IAlertAttributeCollection>();
        }
        #endregion

        #region fields & properties
        private Guid _alertRawId;
        public Guid AlertRawId
        {
            get => _alertRawId;
            set => _alertRawId = value;
        }

        private IAlertAttributeCollection _alertAttributes;
        public IAlertAttributeCollection AlertAttributes
        {
            get => _alertAttributes;
            private set => _alertAttributes = value;
        }
        #endregion
    }
}
