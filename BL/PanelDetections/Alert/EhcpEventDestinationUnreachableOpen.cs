/*
 * Models an unreachable-destination alert event, with its event code set to
 * DESTINATIONUNREACHABLEOPEN_V2 at construction. LoadFromMessage reads the destination type from
 * the raw event data. CalculateAttributes turns that type, plus any extra attributes, into an
 * attribute collection resolved from the IoC container. DestinationType keeps its enum default
 * until LoadFromMessage or the setter assigns it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using WeR.Infrastructure.Enums;
using WeR.Infrastructure.Enums.AdlEventModel;
using WeR.Infrastructure.Extenders;
using WeR.Infrastructure.Infrastructure.Ioc;
using WeR.Infrastructure.Interfaces.AdlEventModel;
using WeR.Infrastructure.Interfaces.Parsing;

namespace BL.PanelDetections.Alert
{
    [Serializable]
    [DataContract]
    public class EhcpEventDestinationUnreachableOpen : EHCP_EVENT_MESSAGE, IEHCP_EVENT_DESTINATION_UNREACHABLE_OPEN, IEHCP_EVENT_MESSAGE, IEHCP_Event_AttributeKeeper
    {
        private List<KeyValuePair<AlertAttributeTypeEnum, string>> additionalAttributes;
        private DestinationUnreachableDestinationTypesEnum destinationType;

        public List<KeyValuePair<AlertAttributeTypeEnum, string>> AdditionalAttributes { get => additionalAttributes; set => additionalAttributes = value; }

        public EhcpEventDestinationUnreachableOpen()
        {
            ehcpEvent = EHCP_EVENT.DESTINATIONUNREACHABLEOPEN_V2;
        }
        public IAlertAttributeCollection CalculateAttributes()
        {

            var attributes = IocManager.Instance.Resolve<IAlertAttributeCollection>();
            attributes.AddOrUpdateAttribute(GetAlertAttribute(AlertAttributeTypeEnum.DestinationType, DestinationType.ToString()));
            // A null list means there are no extra attributes, so only the destination type is
            // returned.
            if (AdditionalAttributes != null)
            {
                attributes.AddRange(GetAdditionalAttributes(AdditionalAttributes));
            }
            return attributes;
        }

        protected override void LoadFromMessage(EventMessageParserInputDto input)
        {
            // Only the first character of EventData carries the type, and an empty EventData makes
            // Substring throw.
            var destinationType = input.EventData.Substring(0, 1);
            var enums = Enum.GetValues(typeof(DestinationUnreachableDestinationTypesEnum)).OfType<DestinationUnreachableDestinationTypesEnum>();
            // Picks the enum member whose description equals that character, ignoring case. First
            // throws when no description matches.
            DestinationType = enums.First(o => destinationType.Equals(o.GetDescription(), StringComparison.InvariantCultureIgnoreCase));
        }

        public DestinationUnreachableDestinationTypesEnum DestinationType { get => destinationType; set => destinationType = value; }
    }
}
