using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using WeR.Infrastructure.Entites.TimeZone;
using WeR.Infrastructure.Enums;
using WeR.Infrastructure.Enums.AdlEventModel;
using WeR.Infrastructure.Interfaces.AdlEventModel;
using WeR.Infrastructure.Interfaces.Parsing;
using WeR.Infrastructure.Infrastructure.Ioc;
using PostSharp.Patterns.Diagnostics;

namespace BL.PanelDetections.Alert
{
    [TraceAttribute]
    [Serializable]
    [DataContractAttribute]
    public class EHCP_EVENT_COMMUNICATION_CHANNEL_FAULT : EHCP_EVENT_MESSAGE, IEHCP_EVENT_COMMUNICATION_CHANNEL_FAULT
    {
        /// <summary>
        /// The type of channel that failed
        /// </summary>
        private PanelCommunicationModuleTypes channel;

        /// <summary>
        /// Communication channel fault description  
        /// </summary>
        private CommunicationChannelFaultReasons reason;

        /// <summary>
        /// Number of minutes since failure
        /// </summary>
        private int timeSinceFailure;

        /// <summary>
        /// Calculate link failure time by reading panel time and subtracting the number of minutes since failure from panel time.
        /// </summary>
        private DateTime linkFailureTime;

        /// <summary>
        /// The additional attributes
        /// </summary>
        private List<KeyValuePair<AlertAttributeTypeEnum, string>> additionalAttributes;

        /// <summary>
        /// Gets or sets the channel.
        /// </summary>
        /// <value>The channel.</value>
        public PanelCommunicationModuleTypes Channel
        {
            get
            {
                return channel;
            }

            set
            {
                channel = value;
            }
        }


        /// <summary>
        /// Gets or sets the reason.
        /// </summary>
        /// <value>The reason.</value>
        public CommunicationChannelFaultReasons Reason
        {
            get
            {
                return reason;
            }

            set
            {
                reason = value;
            }
        }

        /// <summary>
        /// Gets or sets the time since failure.
        /// </summary>
        /// <value>The time since failure.</value>
        public int TimeSinceFailure
        {
            get
            {
                return timeSinceFailure;
            }

            set
            {
                timeSinceFailure = value;
            }
        }

        /// <summary>
        /// Gets or sets the link failure time.
        /// </summary>
        /// <value>The link failure time.</value>
        public DateTime LinkFailureTime
        {
            get
            {
                return linkFailureTime;
            }

            set
            {
                linkFailureTime = value;
            }
        }

        #region IEHCP_EVENT Methods

        /// <summary>
        /// Loads the event
        /// </summary>
        /// <param name="input">The input.</param>
        protected override void LoadFromMessage(EventMessageParserInputDto input)
        {
            ehcpEvent = EHCP_EVENT.EHCP_EVENT_COMMUNICATION_CHANNEL_FAULT;
            // When EventData is null or empty, only the event type is set. Channel, Reason,
            // TimeSinceFailure and LinkFailureTime then keep their defaults. Otherwise EventData
            // must hold at least 9 characters, or Substring throws ArgumentOutOfRangeException.
            if (!string.IsNullOrEmpty(input.EventData))
            {
                //Channel number
                int intChannel = int.Parse(input.EventData.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
                // The first byte of EventData is read as two hex characters, so "03" maps to WIFI.
                switch (intChannel)
                {
                    case 1:
                        Channel = PanelCommunicationModuleTypes.MODEM;
                        break;
                    case 2:
                        Channel = PanelCommunicationModuleTypes.GSM;
                        break;
                    case 3:
                        Channel = PanelCommunicationModuleTypes.WIFI;
                        break;
                    // Unknown channel numbers leave Channel unchanged, which keeps its default
                    // value or whatever was set before.
                    default:
                        break;
                }

                //Reason for failure
                int intFaultReason = int.Parse(input.EventData.Substring(2, 2), System.Globalization.NumberStyles.HexNumber);
                // The cast never validates the value: a byte with no matching
                // CommunicationChannelFaultReasons member is stored as an undefined enum value.
                Reason = (CommunicationChannelFaultReasons)intFaultReason;

                //ParseTimeSinceFailure
                string timeSinceFailureText = input.EventData.Substring(4, 5);
                // Unlike the channel and reason fields, these five characters are parsed as
                // decimal, not hex. So "00090" means 90 minutes, and a hex digit such as 'A'
                // throws FormatException.
                TimeSinceFailure = int.Parse(timeSinceFailureText);

                TimeInfo timeInfoData = input.TimeInfoData;
                DateTime panelTime = timeInfoData.PanelTime;
                // Worked example: a panel time of 10:30 with TimeSinceFailure 90 gives a
                // LinkFailureTime of 09:00. The DateTime kind and zone are those of PanelTime, not
                // converted to UTC.
                LinkFailureTime = panelTime.AddMinutes(-TimeSinceFailure);

            }
        }
        #endregion IEHCP_EVENT Methods

        #region IRulesBase Methods

        /// <summary>
        /// Gets or sets the additional attributes.
        /// </summary>
        /// <value>The additional attributes.</value>
        public List<KeyValuePair<AlertAttributeTypeEnum, string>> AdditionalAttributes
        {
            get
            {
                return additionalAttributes;
            }

            set
            {
                additionalAttributes = value;
            }
        }

        /// <summary>
        /// Calculates the attributes of the event. 
        /// </summary>
        /// <returns></returns>
        public IAlertAttributeCollection CalculateAttributes()
        {
            try
            {
                // A new collection is resolved from the container on each call, and the attributes
                // are added to it.
                IAlertAttributeCollection attributes = IocManager.Instance.Resolve<IAlertAttributeCollection>();

                // The channel attribute is the enum's numeric value as a decimal string, so WIFI
                // is sent as its integer value and not as its name. It is always added, even when
                // EventData was empty.
                attributes.AddOrUpdateAttribute(base.GetAlertAttribute(AlertAttributeTypeEnum.Channel, ((int)this.Channel).ToString()));

                // A null AdditionalAttributes list is skipped, so callers need not set it.
                if (this.AdditionalAttributes != null)
                {
                    attributes.AddRange(base.GetAdditionalAttributes(this.AdditionalAttributes));
                }

                return attributes;
            }
            catch
            {
                throw;
            }
        }


        #endregion IRulesBase Methods

    }
}
