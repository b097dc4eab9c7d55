using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using WeR.Infrastructure.Enums;
using WeR.Infrastructure.Enums.AdlEventModel;
using WeR.Infrastructure.Infrastructure.Ioc;
using WeR.Infrastructure.Interfaces.AdlEventModel;
using WeR.Infrastructure.Interfaces.Parsing;

namespace BL.PanelDetections.Alert
{
    /// <summary>
    /// Data contract for EHCP_EVENT_FALL_DETECTED
    /// </summary>
    [DataContract]
    [Serializable]
    public class EHCP_EVENT_FALL_DETECTED : EHCP_EVENT_MESSAGE, IEHCP_EVENT_FALL_DETECTED
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EHCP_EVENT_FALL_DETECTED "/> class.
        /// </summary>
        public EHCP_EVENT_FALL_DETECTED ()
        {
            ehcpEvent = EHCP_EVENT.EHCP_EVENT_FALL_DATECTED;
            Scenario = FallDetectedScenarios.Unknown;
        }

        #region IAdlEvent members

        /// <inheritdoc />
        protected override void LoadFromMessage(EventMessageParserInputDto input)
        {
            try
            {
                // Event data is fixed-width text: three digits of device number, three of RSSI,
                // then an optional scenario digit. Example: "0120451" gives device 12, RSSI 45,
                // scenario 1. Fewer than six characters makes Substring throw.
                var dataBytes = input.EventData;
                //N3C = device number
                deviceNumber = Int32.Parse(dataBytes.Substring(0, 3));
                //RSSI level
                RssiLevel = Int32.Parse(dataBytes.Substring(3, 3));

                //Scenario 
                //0 = Details
                //1 = Scenario1 (Sofa/Chair/Bed/Toilet/Floor and pendant falls)
                //2 = Scenario2 (Sofa/Chair/ Bed to Toilet or from Toilet falls)
                //3 = Scenario3 (Floor Fall Only Or Serious Fall)
                if (dataBytes.Length > 6)
                {
                    // The scenario digit is cast to the enum without a range check, so a digit
                    // outside the defined members still yields an enum value. Only the seventh
                    // character is read; anything after it is ignored.
                    Scenario = (FallDetectedScenarios)Int32.Parse(dataBytes.Substring(6, 1));
                }
                else
                {
                    // Six-character data comes from panels that send no scenario, so Unknown is
                    // set explicitly here as well as in the constructor.
                    Scenario = FallDetectedScenarios.Unknown; // Backward compatibility - we have some panels in the field already with whom this logic addition is not applicable
                }
            }
            catch (Exception ex)
            {
                // Parse and Substring failures are rethrown unchanged, keeping the original stack
                // trace.
                throw;
            }

        }
        #endregion IAdlEvent members

        #region Additional params

        /// <inheritdoc />
        [DataMember]
        public List<KeyValuePair<AlertAttributeTypeEnum, string>> AdditionalAttributes { get; set; }

        /// <inheritdoc />
        [DataMember]
        public int RssiLevel { get; set; }

        /// <inheritdoc />
        [DataMember]
        public FallDetectedScenarios Scenario { get; set; }

        #endregion Additional params

        #region Implementation of IAdlEvent

        /// <inheritdoc />
        public IAlertAttributeCollection CalculateAttributes()
        {
            try
            {
                var attributesCol = IocManager.Instance.Resolve<IAlertAttributeCollection>();
                // The scenario attribute is always added, even when Unknown, so every fall alert
                // carries it.
                attributesCol.AddOrUpdateAttribute(GetAlertAttribute(AlertAttributeTypeEnum.FallDetectedScenario, Scenario.ToString()));

                // Null means no extra attributes; only the scenario attribute is returned.
                if (AdditionalAttributes != null)
                {
                    attributesCol.AddRange(GetAdditionalAttributes(AdditionalAttributes));
                }

                return attributesCol;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        #endregion Implementation of IAdlEvent
    }
}
