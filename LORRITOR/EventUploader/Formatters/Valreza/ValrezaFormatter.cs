/*
 * Converts a subscriber message into an XML alert string, or into null when the event type is not
 * Covenant. Serialize normalizes the account number, parses the message's JSON data and asks
 * GeneratePayload for a ValrezaMessage whose summary text and trigger condition come from system
 * parameters scoped to SubscriberId and this caller name. The serialized XML is then rebuilt by
 * RemoveAllNamespaces and returned as text. SubscriberId needs to be set before Serialize, since
 * every parameter lookup uses it.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Xml.Linq;
using LORRITOR.EventUploader.Common.Interfaces;
using LORRITOR.EventUploader.Formatters.Valreza.Entities;
using LORRITOR.EventUploader.Formatters.Common.Model.Enums;
using LORRITOR.EventUploader.Formatters.Common.Model.Utility;
using LORRITOR.EventUploader.Formatters.Common.Utilities;
using Newtonsoft.Json.Linq;
using ServiceBroker.Infrastructure.Interfaces.Payloads;
using WeR.Infrastructure.Infrastructure.Ioc;
using WeR.Infrastructure.Logging;
using WeR.Infrastructure.Logging.Entites;
using WeR.Infrastructure.SystemParameters;

namespace LORRITOR.EventUploader.Formatters.Valreza
{
    public class ValrezaFormatter : IFormatter<string>
    {
        public int SubscriberId { get; set; }
        private static readonly Logger _logger = new Logger(typeof(ValrezaFormatter), WeRLogicalUnit.EventPublish);

        private const string CallerName = "EUP_ValrezaFormatter";
        private ISystemParametersManager _systemParametersManager;
        /// <summary>
        /// Resolved from the IoC container on first access and cached for this instance.
        /// </summary>
        private ISystemParametersManager SystemParametersManager => _systemParametersManager ??= IocManager.Instance.Resolve<ISystemParametersManager>();

        public string Serialize(IEupSubscriberManagerInternalServerMessagePayload message, ConcurrentDictionary<string, object> state)
        {
            // D8 pads to at least eight digits and TrimStart then strips every leading zero, e.g.
            // 42 gives "00000042" then "42"; an id of 0 ends as an empty string.
            var accountNumber = message.AccountId.ToString("D8")
               .TrimStart(new char[] { '0' });
            var jsonMessege = JObject.Parse(message.Data);

            var eventType = ExtentionMethods.GetEventType(message);
            var xml = GeneratePayload(accountNumber, eventType, jsonMessege);
            var str = "";

            if (xml != null)
            {
                // XmlSerializer puts xsi and xsd namespace declarations on the root element;
                // because the root has children, the rebuild drops those attributes.
                var data = RemoveAllNamespaces(XElement.Parse(xml.ToXML()));
                str = data.ToString();
            }
            else
            {
                str = null;
            }
            return str;
        }

        /// <summary>
        /// Recursively copies elements by local name only. A leaf keeps its text and attributes; an
        /// element with children keeps only its rebuilt children and loses its own attributes.
        /// </summary>
        private static XElement RemoveAllNamespaces(XElement xmlDocument)
        {
            if (!xmlDocument.HasElements)
            {
                var xElement = new XElement(xmlDocument.Name.LocalName)
                {
                    Value = xmlDocument.Value
                };

                foreach (var attribute in xmlDocument.Attributes())
                {
                    xElement.Add(attribute);
                }

                return xElement;
            }
            return new XElement(xmlDocument.Name.LocalName, (from el in xmlDocument.Elements() select RemoveAllNamespaces(el)));
        }

        private ValrezaMessage GeneratePayload(string account, EventTypes eventType, JObject jsonMessege)
        {
            try
            {
                if (eventType == EventTypes.Covenant)
                {
                    return new ValrezaMessage
                    {
                        Account = account,
                        EventId = JsonHelper.ExtractAlertId(jsonMessege),
                        SummaryText = GetParamByKey("SummaryText"),
                        TriggerCondition = GetParamByKey("TriggerCondition")
                    };
                }
                _logger.Info($"GeneratePayload for ValrezaMessage - eventType arrived = {eventType}");
                return null;

            }
            catch (Exception e)
            {
                // Any failure while building the message, such as alert id extraction or a
                // parameter lookup, is rethrown as ArgumentException with the original exception
                // in its text.
                throw new ArgumentException($@"#Can't format event of type {eventType.GetType().FullName} with EventCode of {eventType} message {e}", "ValrezaMessage");
            }
        }

        private string GetParamByKey(string paramKey)
        {
            // The lookup's return value is ignored; whatever it writes to value is returned.
            SystemParametersManager.GetSystemParameterValueBySpecificCallerIdentifierOrDefault(SubscriberId.ToString(), CallerName, paramKey, out string value);
            return value;
        }

    }
}
