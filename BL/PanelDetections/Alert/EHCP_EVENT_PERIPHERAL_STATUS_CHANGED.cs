/*
 * Carries a peripheral status change event and turns it into an alert attribute collection.
 * CalculateAttributes resolves the collection from IocManager and adds four fixed attributes:
 * panel number, device identifier, arming type and signal level. It then appends any extra pairs
 * supplied by the caller.
 */
using WeR.Infrastructure.Interfaces.AdlEventModel;
using WeR.Infrastructure.Enums;
using WeR.Infrastructure.Infrastructure.Ioc;
using LORRITOR.Bumblebee.Events;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using WeR.Infrastructure.Utility.AOP;

namespace BL.PanelDetections.Alert
{
    [Serializable]
    public class EHCP_EVENT_PERIPHERAL_STATUS_CHANGED : EHCP_EVENT_MESSAGE, IEHCP_EVENT_PERIPHERAL_STATUS_CHANGED
    {
        /// <summary>
        /// Optional extra pairs; a null list is allowed and only skips the append step in
        /// CalculateAttributes.
        /// </summary>
        private List<KeyValuePair<AlertAttributeTypeEnum, string>> _additionalAttributes;

        [LoggableAspect]
        public List<KeyValuePair<AlertAttributeTypeEnum, string>> AdditionalAttributes { get { return _additionalAttributes; } set { _additionalAttributes = value; } }

        private string _armingType;

        [LoggableAspect]
        public string armingType
        {
            get { return _armingType; }
            set { _armingType = value; }
        }

        /// <summary>
        /// No range check is made here, so any int is stored; if never set it stays 0 and is
        /// reported as "0".
        /// </summary>
        private int _rssiRadioLevelPercentage;
        [LoggableAspect]
        public int rssiRadioLevelPercentage
        {
            get { return _rssiRadioLevelPercentage; }
            set { _rssiRadioLevelPercentage = value; }
        }

        #region IEHCP_EVENT_PERIPHERAL_STATUS_CHANGED implementation


        [LoggableAspect]
        public IAlertAttributeCollection CalculateAttributes()
        {
            IAlertAttributeCollection attributes = null;
            // The concrete collection comes from the container.
            attributes = IocManager.Instance.Resolve<IAlertAttributeCollection>();
            attributes.AddOrUpdateAttribute(GetAlertAttribute(AlertAttributeTypeEnum.ALERT_ATTR_PANEL_NUMBER, this.deviceNumber.ToString()));
            attributes.AddOrUpdateAttribute(GetAlertAttribute(AlertAttributeTypeEnum.ALERT_ATTR_DEVICE_IDENTIFIER, this.DeviceIdentifier ));
            // armingType is passed on unchanged, even when null.
            attributes.AddOrUpdateAttribute(GetAlertAttribute(AlertAttributeTypeEnum.ALERT_ATTR_ARM_TYPE, this.armingType));
            // The int is turned into text, so 73 becomes "73".
            attributes.AddOrUpdateAttribute(GetAlertAttribute(AlertAttributeTypeEnum.ALERT_ATTR_PANEL_SSID_LEVEL, this.rssiRadioLevelPercentage.ToString()));
            // Extra pairs are added after the four fixed attributes.
            if (this.AdditionalAttributes != null)
            {
                attributes.AddRange(GetAdditionalAttributes(this.AdditionalAttributes));
            }
            return attributes;
        }
        #endregion
    }

}
