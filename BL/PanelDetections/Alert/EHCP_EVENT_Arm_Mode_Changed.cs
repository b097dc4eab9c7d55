/*
 * Builds the alert attributes for an arm-mode-changed panel event. CalculateAttributes resolves a
 * collection from the IoC container, adds the panel number and device identifier taken from the
 * inherited event fields, then appends any extra pairs. AdditionalAttributes must be assigned
 * before that call for its pairs to be included.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using WeR.Infrastructure.Infrastructure.Ioc;
using WeR.Infrastructure.Interfaces.AdlEventModel;
using WeR.Infrastructure.Enums;

namespace BL.PanelDetections.Alert
{
    [Serializable]
    [DataContract]
    public class EHCP_EVENT_Arm_Mode_Changed : EHCP_EVENT_MESSAGE, IEHCP_EVENT_Arm_Mode_Changed
    {
        /// <summary>
        /// Null until assigned; while it is null, CalculateAttributes adds no extra attributes
        /// instead of failing.
        /// </summary>
        private List<KeyValuePair<AlertAttributeTypeEnum, string>> m_AdditionalAttributes;
        public List<KeyValuePair<AlertAttributeTypeEnum, string>> AdditionalAttributes
        {
            get
            {
                return this.m_AdditionalAttributes;
            }
            set
            {
                this.m_AdditionalAttributes = value;
            }
        }
        public IAlertAttributeCollection CalculateAttributes()
        {
            try
            {
                IAlertAttributeCollection coll = IocManager.Instance.Resolve<IAlertAttributeCollection>();
                // Concatenating with a string turns deviceNumber into its text form, which is what
                // the attribute value holds.
                coll.AddOrUpdateAttribute(GetAlertAttribute(AlertAttributeTypeEnum.PanelNo, "" + this.deviceNumber));
                coll.AddOrUpdateAttribute(GetAlertAttribute(AlertAttributeTypeEnum.DeviceIdentifier, this.DeviceIdentifier));
                if (AdditionalAttributes != null)
                    coll.AddRange(GetAdditionalAttributes(AdditionalAttributes));
                return coll;
            }
            finally
            {
            }
        }
	}
}
