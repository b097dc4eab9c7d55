/*
 * Turns a motion-detected panel event into alert attributes. A collection resolved from the IoC
 * container gets the inherited device number and device identifier, then any extra pairs supplied
 * by the caller. Unlike the alarm-cancelled event, it keeps no interface id.
 */
using WeR.Infrastructure.Enums;
using WeR.Infrastructure.Infrastructure.Ioc;
using WeR.Infrastructure.Interfaces.AdlEventModel;
using System.Collections.Generic;

namespace BL.PanelDetections.Alert
{
    /// <summary>
    /// Motion event: the device number and identifier as attributes, without an interface id.
    /// </summary>
    [System.Serializable]
    [System.Runtime.Serialization.DataContract]
    public class EHCP_EVENT_Motion_Detected : EHCP_EVENT_MESSAGE, IEHCP_EVENT_Motion_Detected, IEHCP_EVENT_MESSAGE, IEHCP_Event_AttributeKeeper
    {
        /// <summary>
        /// Null by default, in which case CalculateAttributes adds only the two fixed attributes.
        /// </summary>
        private List<KeyValuePair<AlertAttributeTypeEnum, string>> _additionalAttributes;

        public List<KeyValuePair<AlertAttributeTypeEnum, string>> AdditionalAttributes
        {
            get { return _additionalAttributes; }
            set { _additionalAttributes = value; }
        }

        public IAlertAttributeCollection CalculateAttributes()
        {
            IAlertAttributeCollection ret = IocManager.Instance.Resolve<IAlertAttributeCollection>();
            // deviceNumber is converted with ToString, so 7 becomes "7".
            ret.AddOrUpdateAttribute(GetAlertAttribute(AlertAttributeTypeEnum.DeviceNumber, deviceNumber.ToString()));
            ret.AddOrUpdateAttribute(GetAlertAttribute(AlertAttributeTypeEnum.DeviceIdentifier, DeviceIdentifier));
            if (AdditionalAttributes != null)
            {
                // These are appended after the fixed pairs.
                ret.AddRange(GetAdditionalAttributes(AdditionalAttributes));
            }
            return ret;
        }
    }
}
