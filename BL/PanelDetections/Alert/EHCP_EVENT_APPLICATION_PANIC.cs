/*
 * Turns an application panic event into an alert attribute collection that is resolved from the
 * IoC container on each call and filled only from the caller-supplied extra attributes, with no
 * fixed fields added.
 */
using System.Collections.Generic;
using WeR.Infrastructure.Enums;
using WeR.Infrastructure.Interfaces.AdlEventModel;
using System;
using WeR.Infrastructure.Infrastructure.Ioc;

namespace BL.PanelDetections.Alert
{
    [Serializable]
    public class EHCP_EVENT_APPLICATION_PANIC : EHCP_EVENT_MESSAGE, IEHCP_APPLICATION_PANIC
    {
        public List<KeyValuePair<AlertAttributeTypeEnum, string>> AdditionalAttributes { get;  set; }

        
        public IAlertAttributeCollection CalculateAttributes()
        {
            IAlertAttributeCollection attributeCollection = IocManager.Instance.Resolve<IAlertAttributeCollection>();
            // When no extra attributes were set, nothing is added and the collection is returned
            // as resolved.
            if (AdditionalAttributes != null)
            {
                attributeCollection.AddRange(GetAdditionalAttributes(AdditionalAttributes));
            }
            return attributeCollection;
        }
    }
}
