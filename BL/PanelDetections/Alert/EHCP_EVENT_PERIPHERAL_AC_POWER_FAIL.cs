using System;
using System.Runtime.Serialization.Formatters.Binary;
using System.Diagnostics;
using WeR.Infrastructure.Interfaces.AdlEventModel;
using PostSharp.Aspects;


namespace BL.PanelDetections.Alert
{
    ///Name:EHCP_EVENT_PERIPHERAL_AC_POWER_FAIL
    /// <EventSummary>
    ///AC power failure detected
    /// </EventSummary>
    ///<EventRemarks>
    ///Time since power failure occurred
    /// </EventRemarks>
    ///<EventLevel>
    ///Debug
    /// </EventLevel>    
    ///<EventType>
    ///Alert
    /// </EventType>    
    /// <KnowledgeDocReference>
    ///n/a
    /// </KnowledgeDocReference>
    ///<RemedyRecommendation>
    ///n/a
    /// </RemedyRecommendation>
    ///<ManualResetRecommendation>
    ///n/a
    /// </ManualResetRecommendation>
    /// <Operator>
    ///n/a
    /// </Operator>
    /// <OperatorContactInformation>
    ///n/a
    /// </OperatorContactInformation>
    /// <PotentialLifeThreat>
    ///n/a
    /// </PotentialLifeThreat>
    /// <RegulatoryPanelOnly>
    ///true
    /// </RegulatoryPanelOnly>
    /// <TriggeringCriteria><![CDATA[ ]]></TriggeringCriteria>
    /// <IntegrityAlert>
    ///false
    /// </IntegrityAlert>
    [Serializable]
    public class EHCP_EVENT_PERIPHERAL_AC_POWER_FAIL : EHCP_EVENT_MESSAGE, IEHCP_EVENT_PERIPHERAL_AC_POWER_FAIL
    {
        /// <summary>
        /// The count is stored as given with no range check, so a negative or stale minute value
        /// passes through unchanged; consumers must not assume the outage time is non-negative or
        /// current.
        /// </summary>
        private int _timeSincePowerFailInMinutes;
        
        ///<Description>
        ///Time since AC power was first lost expressed in minutes
        /// </Description>
        ///<ValidationCriteria>
        ///Valid
        /// </ValidationCriteria>
        ///<LegalValues>
        ///null
        /// </LegalValues>
        public int timeSincePowerFailInMinutes
        {
            // Reads the stored minutes directly; a new instance reports 0, which cannot be told
            // apart from a power loss reported at the moment it began.
            get
            {
                return this._timeSincePowerFailInMinutes;
            }
            // Accepts any int, including negative values and int.MaxValue, because no validation
            // or clamping happens here.
            set
            {
                this._timeSincePowerFailInMinutes = value;
            }
        }
    }
}
