/*
 * Turns a panic alarm event into an alert attribute collection: one resolved from the IoC
 * container is given the device number, device identifier, rssRadioPercentage and panic type, then
 * any caller-supplied extra attributes.
 */
using WeR.Infrastructure.Enums;
using WeR.Infrastructure.Infrastructure.Ioc;
using System.Collections.Generic;
using LORRITOR.Bumblebee.Common.Types;
using WeR.Infrastructure.Interfaces.AdlEventModel;
using System;

namespace BL.PanelDetections.Alert
{
    [Serializable]
    public class EHCP_EVENT_PANIC_ALARM : EHCP_EVENT_MESSAGE, IEHCP_PANIC_ALARM
    {
        public List<KeyValuePair<AlertAttributeTypeEnum, string>> AdditionalAttributes { get;  set; }        
        public int rssRadioPercentage { get; set; }
        public PanicType alertPanicType { get; set; }


        public IAlertAttributeCollection CalculateAttributes()
        {
            IAlertAttributeCollection attributeCollection = IocManager.Instance.Resolve<IAlertAttributeCollection>();
            attributeCollection.AddOrUpdateAttribute(GetAlertAttribute(AlertAttributeTypeEnum.DeviceNumber, deviceNumber.ToString()));
            attributeCollection.AddOrUpdateAttribute(GetAlertAttribute(AlertAttributeTypeEnum.DeviceIdentifier, DeviceIdentifier));
            // The percentage is stored as its decimal text, so a value of 75 becomes the string
            // "75".
            attributeCollection.AddOrUpdateAttribute(GetAlertAttribute(AlertAttributeTypeEnum.rssRadioPercentage, rssRadioPercentage.ToString()));                
            // The panic type is stored as the text that ToString gives for the enum value.
            attributeCollection.AddOrUpdateAttribute(GetAlertAttribute(AlertAttributeTypeEnum.PanicType, alertPanicType.ToString()));

            // Extra attributes go in only after the four fixed ones, and only when the list was
            // set.
            if (AdditionalAttributes != null)
            {
                attributeCollection.AddRange(GetAdditionalAttributes(AdditionalAttributes));
            }
            return attributeCollection;
        }
    }

}
