using System;
using System.Runtime.Serialization.Formatters.Binary;
using WeR.Infrastructure.Interfaces.AdlEventModel;
using PostSharp.Aspects;


namespace BL.PanelDetections.Alert
{
    ///Name:EHCP_EVENT_SMS_NOTIFICATION_FAILED
    /// <EventSummary>
    ///SMS Notification delivery fail
    /// </EventSummary>
    ///<EventRemarks>
    ///
    /// </EventRemarks>
    ///<EventLevel>
    ///Error
    /// </EventLevel>    
    ///<EventType>
    ///Alert
    /// </EventType>    
    /// <KnowledgeDocReference>
    ///
    /// </KnowledgeDocReference>
    ///<RemedyRecommendation>
    ///Verify cell number is correct and that the ADL has a working configuration to send SMS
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
    public class EHCP_EVENT_SMS_NOTIFICATION_FAILED : EHCP_EVENT_NOTIFICATION_FAILED, IEHCP_EVENT_SMS_NOTIFICATION_FAILED
    {
    }
}
