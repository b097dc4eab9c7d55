/*
 * Turns a carbon monoxide alarm event into alert attributes: CalculateAttributes resolves a
 * collection from the container, adds the fixed subtype and panel id, then appends any extra pairs
 * the event carries.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using BL.PanelDetections.Alert;
using WeR.Infrastructure.Enums;
using WeR.Infrastructure.Infrastructure.Ioc;
using WeR.Infrastructure.Interfaces.AdlEventModel;

namespace BL.PanelDetections.Alert
{
    [Serializable]
    [DataContract]
    public class EHCP_EVENT_Carbon_Monoxide_Alarm : EHCP_EVENT_MESSAGE, IEHCP_EVENT_Carbon_Monoxide_Alarm
    {
        public List<KeyValuePair<AlertAttributeTypeEnum, string>> AdditionalAttributes { get; set; }

        public IAlertAttributeCollection CalculateAttributes()
        {
            var attributes = IocManager.Instance.Resolve<IAlertAttributeCollection>();
            // The subtype value is the device number rendered as text, so device 3 yields "3".
            attributes.AddOrUpdateAttribute(this.GetAlertAttribute(AlertAttributeTypeEnum.PanelAlertSubType, this.deviceNumber.ToString()));
            attributes.AddOrUpdateAttribute(this.GetAlertAttribute(AlertAttributeTypeEnum.PanelId,  this.DeviceIdentifier));

            // Null extras are skipped rather than passed on, which leaves just the two fixed
            // attributes.
            if (this.AdditionalAttributes != null) attributes.AddRange(GetAdditionalAttributes(this.AdditionalAttributes));
            return attributes;
        }
    }
}
