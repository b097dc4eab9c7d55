/*
 * Carries an empty-battery event's battery level and an optional list of extra typed attributes,
 * and turns them into an alert attribute collection. CalculateAttributes resolves the collection
 * from the IoC container, adds the device number, identifier and label inherited from
 * EHCP_EVENT_MESSAGE together with the battery level, and then appends any additional attributes.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using SerializableAttribute = System.SerializableAttribute;
using DataContractAttribute = System.Runtime.Serialization.DataContractAttribute;
using WeR.Infrastructure.Interfaces.AdlEventModel;
using WeR.Infrastructure.Infrastructure.Ioc;
using WeR.Infrastructure.Enums;

namespace BL.PanelDetections.Alert
{
    [Serializable, DataContract()]
    public class EHCP_EVENT_EMPTY_BATTERY : EHCP_EVENT_MESSAGE, IEHCP_EVENT_EMPTY_BATTERY
    {


        private List<KeyValuePair<AlertAttributeTypeEnum, string>> additionalAttributes;
        public List<KeyValuePair<AlertAttributeTypeEnum, string>> AdditionalAttributes
        {
            get => additionalAttributes;
            set => additionalAttributes = value;
        }

        private int batteryLevel;
        /// <summary>
        /// Backs onto batteryLevel; the value is stored as given and reaches the alert only as
        /// text, so 15 becomes "15".
        /// </summary>
        public int batteryLevelPercentage
        {
            get => batteryLevel;
            set => batteryLevel = value;
        }


 
        public IAlertAttributeCollection CalculateAttributes()
        {
            IAlertAttributeCollection attributes = IocManager.Instance.Resolve<IAlertAttributeCollection>();
            attributes.AddOrUpdateAttribute(GetAlertAttribute(AlertAttributeTypeEnum.DeviceId, deviceNumber.ToString()));
            attributes.AddOrUpdateAttribute(GetAlertAttribute(AlertAttributeTypeEnum.DeviceIdentifier, DeviceIdentifier));
            attributes.AddOrUpdateAttribute(GetAlertAttribute(AlertAttributeTypeEnum.EventDeviceLabel, DeviceLabel));
            attributes.AddOrUpdateAttribute(GetAlertAttribute(AlertAttributeTypeEnum.EventDeviceBatteryLevel, batteryLevelPercentage.ToString()));
            // A null list adds nothing, while an empty list is still handed to
            // GetAdditionalAttributes and its result passed to AddRange.
            if (AdditionalAttributes != null)
            {
                attributes.AddRange(GetAdditionalAttributes(AdditionalAttributes));
            }
            return attributes;
        }

    }
}
