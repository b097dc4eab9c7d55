/*
 * Produces the alert attributes for a glass break detector alarm event by filling a
 * container-resolved collection with the device number as subtype, the device identifier as panel
 * id, and any extra pairs.
 */
using System;
using System.Collections.Generic;
using BL.PanelDetections.Alert;
using WeR.Infrastructure.Enums;
using WeR.Infrastructure.Infrastructure.Ioc;
using WeR.Infrastructure.Interfaces.AdlEventModel;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace BL.PanelDetections.Alert
{
    [Serializable]
    [DataContract]
    public class EHCP_EVENT_Glass_Break_Detector_Alarm : EHCP_EVENT_MESSAGE, IEHCP_EVENT_Glass_Break_Detector_Alarm
    {
        /// <summary>
        /// Extra attribute pairs set by the caller, which CalculateAttributes converts with
        /// GetAdditionalAttributes before appending them.
        /// </summary>
        public List<KeyValuePair<AlertAttributeTypeEnum, string>> AdditionalAttributes { get; set; }

        public IAlertAttributeCollection CalculateAttributes()
        {
            var attributes = IocManager.Instance.Resolve<IAlertAttributeCollection>();
            attributes.AddOrUpdateAttribute(this.GetAlertAttribute(AlertAttributeTypeEnum.PanelAlertSubType, this.deviceNumber.ToString()));
            attributes.AddOrUpdateAttribute(this.GetAlertAttribute(AlertAttributeTypeEnum.PanelId,  this.DeviceIdentifier));

            // The null check keeps GetAdditionalAttributes from receiving a null list.
            if (this.AdditionalAttributes != null) attributes.AddRange(GetAdditionalAttributes(this.AdditionalAttributes));
            return attributes;
        }
    }
}
