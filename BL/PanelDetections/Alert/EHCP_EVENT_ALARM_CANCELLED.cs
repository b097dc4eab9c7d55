/*
 * Turns an alarm-cancelled panel event into a collection of alert attributes. CalculateAttributes
 * resolves a collection from the IoC container and fills it from the inherited device number and
 * identifier plus the interface id set on this object. It then appends any extra attributes
 * supplied by the caller.
 */
using WeR.Infrastructure.Enums;
using WeR.Infrastructure.Infrastructure.Ioc;
using WeR.Infrastructure.Interfaces.AdlEventModel;
using System.Collections.Generic;

namespace BL.PanelDetections.Alert
{
    #region Properties


    /// <summary>
    /// Specific hardware/database event. code meaning is related to a specific panel manufacturer / model 
    /// </summary>
    [System.Serializable]
    [System.Runtime.Serialization.DataContract]
    public class EHCP_EVENT_ALARM_CANCELLED : EHCP_EVENT_MESSAGE, IEHCP_EVENT_ALARM_CANCELLED, IEHCP_EVENT_MESSAGE, IEHCP_Event_AttributeKeeper
    {
        /// <summary>
        /// Optional extra pairs; if this is left null, CalculateAttributes skips them.
        /// </summary>
        private List<KeyValuePair<AlertAttributeTypeEnum, string>> _additionalAttributes;

        public List<KeyValuePair<AlertAttributeTypeEnum, string>> AdditionalAttributes
        {
            get { return _additionalAttributes; }
            set { _additionalAttributes = value; }
        }

        /// <summary>
        /// Stays 0 unless set, so an unset id is reported as "0".
        /// </summary>
        private int _interfaceId;

        public int interfaceId
        {
            get { return _interfaceId; }
            set { _interfaceId = value; }
        }

        #endregion

        #region Methods

        public IAlertAttributeCollection CalculateAttributes()
        {
            IAlertAttributeCollection ret = IocManager.Instance.Resolve<IAlertAttributeCollection>();
            // The device number goes under the ForcedOutputId key here, unlike the motion event,
            // which uses DeviceNumber.
            ret.AddOrUpdateAttribute(GetAlertAttribute(AlertAttributeTypeEnum.ForcedOutputId, deviceNumber.ToString()));
            ret.AddOrUpdateAttribute(GetAlertAttribute(AlertAttributeTypeEnum.DeviceIdentifier, DeviceIdentifier));
            ret.AddOrUpdateAttribute(GetAlertAttribute(AlertAttributeTypeEnum.InterfaceId, interfaceId.ToString()));
            if (AdditionalAttributes != null)
            {
                // Extras are added after the three fixed attributes.
                ret.AddRange(GetAdditionalAttributes(AdditionalAttributes));
            }
            return ret;
        }

        #endregion
    }
}
