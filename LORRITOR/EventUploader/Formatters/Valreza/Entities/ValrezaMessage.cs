/*
 * Defines the alert document, with root element ZennotixAlert and four child elements, and
 * serializes an instance of it to an XML string with XmlSerializer.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace LORRITOR.EventUploader.Formatters.Valreza.Entities
{
    [XmlRoot("ZennotixAlert")]
    public class ValrezaMessage
    {
        [XmlElement(ElementName = "AgreementID")] public string Account { get; set; }
        [XmlElement(ElementName = "AlertID")] public Guid EventId { get; set; }
        [XmlElement(ElementName = "SummaryText")] public string SummaryText { get; set; }
        [XmlElement(ElementName = "TriggerCondition")] public string TriggerCondition { get; set; }

        public string ToXML()
        {
            var stringwriter = new StringWriter();
            // GetType() gives the runtime type, so a derived class would serialize its own members
            // too.
            var serializer = new XmlSerializer(GetType());
            serializer.Serialize(stringwriter, this);
            return stringwriter.ToString();
        }
    }
}
