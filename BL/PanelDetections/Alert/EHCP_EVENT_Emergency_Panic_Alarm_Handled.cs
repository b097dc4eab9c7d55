/*
 * Maps a handled emergency panic alarm event onto alert attributes in the same steps as the other
 * alarm events: a collection from the container, then subtype and panel id, then optional extras.
 */
using System;
using System.Collections.Generic;
using WeR.Infrastructure.Interfaces.AdlEventModel;
using WeR.Infrastructure.Enums;
using WeR.Infrastructure.Infrastructure.Ioc;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace BL.PanelDetections.Alert
{
    [Serializable]
    [DataContract]
    public class EHCP_EVENT_Emergency_Panic_Alarm_Handled : EHCP_EVENT_MESSAGE, IEHCP_EVENT_Emergency_Panic_Alarm_Handled
    {
        /// <summary>
        /// May stay null, in which case no extra attributes are added.
        /// </summary>
        public List<KeyValuePair<AlertAttributeTypeEnum, string>> AdditionalAttributes { get; set; }

        public IAlertAttributeCollection CalculateAttributes()
        {
            var attributes = IocManager.Instance.Resolve<IAlertAttributeCollection>();
            // Subtype and panel id are set through AddOrUpdateAttribute, and the extras are added
            // after them through AddRange.
            attributes.AddOrUpdateAttribute(this.GetAlertAttribute(AlertAttributeTypeEnum.PanelAlertSubType, this.deviceNumber.ToString()));
            attributes.AddOrUpdateAttribute(this.GetAlertAttribute(AlertAttributeTypeEnum.PanelId,  this.DeviceIdentifier));

            if (this.AdditionalAttributes != null) attributes.AddRange(GetAdditionalAttributes(this.AdditionalAttributes));
            return attributes;
        }
    }
}
