/*
 * Base type for a parsed device event message that holds the event, device number, identifier and
 * label. Callers invoke FromMessage, which passes the parser input to the overridable
 * LoadFromMessage hook; that hook is empty here, so derived classes fill the fields. Protected
 * helpers build alert attributes from instances resolved through the IoC container.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using WeR.Infrastructure.Enums;
using WeR.Infrastructure.Enums.AdlEventModel;
using WeR.Infrastructure.Infrastructure.Ioc;
using WeR.Infrastructure.Interfaces.Alerts;
using WeR.Infrastructure.Interfaces.AdlEventModel;
using WeR.Infrastructure.Interfaces.Parsing;

namespace BL.PanelDetections.Alert
{
    [Serializable]
    [DataContract]
    public class EHCP_EVENT_MESSAGE : IEHCP_EVENT_MESSAGE
    {
        public virtual EHCP_EVENT ehcpEvent
        {
            get;
            set;
        }

        public int deviceNumber
        {
            get;
            set;
        }

        public string DeviceIdentifier
        {
            get;
            set;
        }

        public string DeviceLabel
        {
            get;
            set;
        }

        public EHCP_EVENT_MESSAGE()
        {
            // Both strings start empty instead of null, so a message whose hook never sets them
            // still yields usable text.
            DeviceIdentifier = string.Empty;
            DeviceLabel = string.Empty;
        }

        public void FromMessage(EventMessageParserInputDto input)
        {
            LoadFromMessage(input);
        }

        protected virtual void LoadFromMessage(EventMessageParserInputDto input)
        {
        }

        protected INotificationParameter GetAlertAttribute(AlertAttributeTypeEnum type, string value)
        {
            // The container supplies the parameter object; the method only sets its key and value.
            INotificationParameter notificationParameter = IocManager.Instance.Resolve<INotificationParameter>();
            notificationParameter.Key = type;
            notificationParameter.Value = value;
            return notificationParameter;
        }

        protected IAlertAttributeCollection GetAdditionalAttributes(List<KeyValuePair<AlertAttributeTypeEnum, string>> attrs)
        {
            IAlertAttributeCollection alertAttributeCollection = IocManager.Instance.Resolve<IAlertAttributeCollection>();
            // An empty list returns the resolved collection with nothing added.
            foreach (KeyValuePair<AlertAttributeTypeEnum, string> attr in attrs)
            {
                alertAttributeCollection.AddOrUpdateAttribute(GetAlertAttribute(attr.Key, attr.Value));
            }

            return alertAttributeCollection;
        }
    }
}
