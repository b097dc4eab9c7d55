using System;
using System.Runtime.Serialization.Formatters.Binary;
using System.Diagnostics;
using WeR.Infrastructure.Interfaces.AdlEventModel;
using PostSharp.Aspects;


namespace BL.PanelDetections.Alert
{
    ///Name:EHCP_EVENT_NOTIFICATION_FAILED
    /// <EventSummary>
    ///Base notification event
    /// </EventSummary>
    ///<EventRemarks>
    ///
    /// </EventRemarks>
    ///<EventLevel>
    ///Debug
    /// </EventLevel>    
    ///<EventType>
    ///Alert
    /// </EventType>    
    /// <KnowledgeDocReference>
    ///
    /// </KnowledgeDocReference>
    ///<RemedyRecommendation>
    ///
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
    public class EHCP_EVENT_NOTIFICATION_FAILED : EHCP_EVENT_MESSAGE, IEHCP_EVENT_NOTIFICATION_FAILED
    {
        /// <summary>
        /// Shared by the e-mail and SMS failure events, which add no fields of their own, so this
        /// one value holds either an e-mail address or a phone number.
        /// </summary>
        private string _destination;
        
        ///<Description>
        ///Destination address or phone number for the notification
        /// </Description>
        ///<ValidationCriteria>
        ///n/a
        /// </ValidationCriteria>
        ///<LegalValues>
        ///null
        /// </LegalValues>
        public string Destination
        {
            // Returns null until a destination is assigned, so readers must handle a failed notice
            // with no recorded target.
            get
            {
                return this._destination;
            }
            // Stores the value without trimming or format checks; an empty string, null or
            // malformed address is kept exactly as set.
            set
            {
                this._destination = value;
            }
        }
    }
}
