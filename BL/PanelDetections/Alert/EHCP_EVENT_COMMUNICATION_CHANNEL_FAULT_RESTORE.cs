/*
 * Turns a panel's communication-channel restore event into typed fields, then into alert
 * attributes. LoadFromMessage overrides the base event message loader: it reads the channel, fault
 * reason and time since failure from fixed positions in the event data string, and takes the
 * restore time from the panel clock. CalculateAttributes later builds an attribute collection from
 * the channel plus any additional attributes, so it reflects whatever LoadFromMessage set.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Serialization;
using WeR.Infrastructure.Enums;
using WeR.Infrastructure.Enums.AdlEventModel;
using WeR.Infrastructure.Interfaces.AdlEventModel;
using WeR.Infrastructure.Interfaces.Parsing;
using WeR.Infrastructure.Entites.TimeZone;

namespace BL.PanelDetections.Alert
{
    [Serializable()]
    [DataContract()]
    public class EHCP_EVENT_COMMUNICATION_CHANNEL_FAULT_RESTORE : EHCP_EVENT_MESSAGE, IEHCP_EVENT_COMMUNICATION_CHANNEL_FAULT_RESTORE
    {
        private PanelCommunicationModuleTypes _channel;
        private CommunicationChannelFaultReasons _reason;
        private int _timeSinceFailure;
        private DateTime _linkRestoreTime;
        private List<KeyValuePair<AlertAttributeTypeEnum, string>> _AdditionalAttributes;

        public PanelCommunicationModuleTypes Channel
        {
            get { return _channel; }
            set { _channel = value; }
        }

        public CommunicationChannelFaultReasons Reason
        {
            get { return _reason; }
            set { _reason = value; }
        }

        public int TimeSinceFailure
        {
            get { return _timeSinceFailure; }
            set { _timeSinceFailure = value; }
        }

        public DateTime LinkRestoreTime
        {
            get { return _linkRestoreTime; }
            set { _linkRestoreTime = value; }
        }

        protected override void LoadFromMessage(EventMessageParserInputDto input)
        {
            ehcpEvent = EHCP_EVENT.EHCP_EVENT_COMMUNICATION_CHANNEL_FAULT_RESTORE;
            if (!string.IsNullOrEmpty(input.EventData))
            {
                // Event data layout: characters 0-1 hold the channel in hex, 2-3 the reason in
                // hex, and 4-8 the time since failure in decimal. The data therefore needs at
                // least nine characters, or Substring throws. Codes other than 1 to 3 match no
                // case and leave Channel as it was.
                int channel = Int32.Parse(input.EventData.Substring(0, 2), NumberStyles.HexNumber);
                switch (channel)
                {
                    case 1:
                        Channel = PanelCommunicationModuleTypes.PSTN;
                        break;
                    case 2:
                        Channel = PanelCommunicationModuleTypes.GSM_GPRS;
                        break;
                    case 3:
                        Channel = PanelCommunicationModuleTypes.TCPIP;
                        break;
                }

                int reasonId = Int32.Parse(input.EventData.Substring(2, 2), NumberStyles.HexNumber);
                // The hex value is cast without a range check, so "0A" gives reason 10 even if the
                // enum defines no such member.
                Reason = (CommunicationChannelFaultReasons)reasonId;

                string timesincefail = input.EventData.Substring(4, 5);
                // The five characters are parsed as decimal with the current culture, so "00045"
                // gives 45.
                TimeSinceFailure = int.Parse(timesincefail);

                TimeInfo tInfo = input.TimeInfoData;
                DateTime eTime = tInfo.PanelTime;

                // The panel time of the restore event is the moment the link came back, so
                // LinkRestoreTime holds it as is: panel time 10:30 with 00045 minutes gives 10:30.
                LinkRestoreTime = eTime;

            }

        }

        public List<KeyValuePair<AlertAttributeTypeEnum, string>> AdditionalAttributes
        {
            get { return _AdditionalAttributes; }
            set { _AdditionalAttributes = value; }
        }

        public IAlertAttributeCollection CalculateAttributes()
        {
            var alertAttributes = WeR.Infrastructure.Infrastructure.Ioc.IocManager.Instance.Resolve<IAlertAttributeCollection>();
           
            // The channel goes out as its numeric enum value in text, not as its name.
            alertAttributes.AddOrUpdateAttribute(GetAlertAttribute(AlertAttributeTypeEnum.EDCE_PANEL_COMMUNICATION_CHANNEL, ((int)Channel).ToString()));
            // When the additional attributes are null they are skipped, and the collection holds
            // only the channel attribute.
            if (AdditionalAttributes != null)
            {
                alertAttributes.AddRange(GetAdditionalAttributes(AdditionalAttributes));
            }
            return alertAttributes;
        }

    }
}
