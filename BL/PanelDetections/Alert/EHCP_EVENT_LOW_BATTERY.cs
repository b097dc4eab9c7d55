/*
 * Holds a low-battery alert's battery percentage and optional extra attribute pairs, and turns
 * them into an alert attribute collection. CalculateAttributes resolves a fresh collection from
 * the IoC container and fills it with the inherited device number, identifier and label plus the
 * battery level, then appends any additional attributes.
 */
using System;
using System.Collections.Generic;
using WeR.Infrastructure.Enums;
using WeR.Infrastructure.Interfaces.AdlEventModel;

namespace BL.PanelDetections.Alert
{
    [Serializable]
    public class EHCP_EVENT_LOW_BATTERY : EHCP_EVENT_MESSAGE, IEHCP_EVENT_LOW_BATTERY
    {
        private List<KeyValuePair<AlertAttributeTypeEnum, string>> _additionalAttributes;
        private int _batteryLevelPercentage;

        public List<KeyValuePair<AlertAttributeTypeEnum, string>> AdditionalAttributes { get { return _additionalAttributes; } set { _additionalAttributes = value; } }

        public int batteryLevelPercentage { get { return _batteryLevelPercentage; } set { _batteryLevelPercentage = value; } }
        /// <summary>
        /// The four fixed attributes are added before the optional extras. Numbers are stored as
        /// decimal strings, so a battery level of 15 becomes "15".
        /// </summary>
        public IAlertAttributeCollection CalculateAttributes()
        {
            IAlertAttributeCollection collections = WeR.Infrastructure.Infrastructure.Ioc.IocManager.Instance.Resolve<IAlertAttributeCollection>();

            collections.AddOrUpdateAttribute(GetAlertAttribute(AlertAttributeTypeEnum.DeviceNumber, this.deviceNumber.ToString()));
            collections.AddOrUpdateAttribute(GetAlertAttribute(AlertAttributeTypeEnum.DeviceIdentifier, this.DeviceIdentifier));
            collections.AddOrUpdateAttribute(GetAlertAttribute(AlertAttributeTypeEnum.DeviceLabel, this.DeviceLabel));
            collections.AddOrUpdateAttribute(GetAlertAttribute(AlertAttributeTypeEnum.BatteryLevelPercentage, this.batteryLevelPercentage.ToString()));

            // A null list adds nothing, and the collection still holds the four fixed attributes.
            if (this.AdditionalAttributes != null)
            {
                collections.AddRange(GetAdditionalAttributes(this.AdditionalAttributes));
            }

            return collections;
        }
    }
}
