/*
 * Represents a parsed destination-unreachable-restore panel event and turns it into alert
 * attributes. LoadFromMessage sets DestinationType from the first character of the event data.
 * CalculateAttributes then builds a collection from that destination type plus any
 * AdditionalAttributes. The destination type is read before attributes are calculated, so loading
 * must come first for a meaningful result.
 */
namespace BL.PanelDetections.Alert
{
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

    [Serializable]
    [DataContract]
    public class EhcpEventDestinationUnreachableRestore : EHCP_EVENT_MESSAGE, IEHCP_EVENT_DESTINATION_UNREACHABLE_RESTORE
    {
        private List<KeyValuePair<AlertAttributeTypeEnum, string>> _additionalAttributes;

        private DestinationUnreachableDestinationTypesEnum _destinationType;
        public List<KeyValuePair<AlertAttributeTypeEnum, string>> AdditionalAttributes 
        {
            get => _additionalAttributes;
            set => _additionalAttributes = value;
        }

        public EhcpEventDestinationUnreachableRestore()
        {
            // Tags every instance with its event kind at construction, before any message is
            // loaded.
            ehcpEvent = EHCP_EVENT.DESTINATION_UNREACHABLE_RESTORE;
        }

        public IAlertAttributeCollection CalculateAttributes()
        {
            // A new collection is resolved on each call; DestinationType goes in through
            // AddOrUpdateAttribute, and extra attributes are appended only when the list is
            // non-null.
            var alertAttributeCollection = IocManager.Instance.Resolve<IAlertAttributeCollection>();
            alertAttributeCollection.AddOrUpdateAttribute(GetAlertAttribute(AlertAttributeTypeEnum.DestinationType, DestinationType.ToString()));

            if (AdditionalAttributes != null)
            {
                alertAttributeCollection.AddRange(GetAdditionalAttributes(AdditionalAttributes));
            }

            return alertAttributeCollection;
        }

        protected override void LoadFromMessage(EventMessageParserInputDto input)
        {
            // Only the first character counts; empty EventData makes Substring throw.
            var destinationType = input.EventData.Substring(0, 1);
            var destinationUnreachableDestinationTypesEnums = Enum.GetValues(typeof(DestinationUnreachableDestinationTypesEnum)).OfType<DestinationUnreachableDestinationTypesEnum>();
            // The character is matched case-insensitively against each value's GetDescription
            // text; First throws if nothing matches.
            DestinationType = destinationUnreachableDestinationTypesEnums.First(o => destinationType.Equals(o.GetDescription(), StringComparison.InvariantCultureIgnoreCase));
        }

        public DestinationUnreachableDestinationTypesEnum DestinationType 
        {
            get => _destinationType; 
            set => _destinationType = value; 
        }
    }
}
