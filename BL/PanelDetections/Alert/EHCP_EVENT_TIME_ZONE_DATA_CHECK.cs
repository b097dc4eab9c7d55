using System;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Diagnostics;
using WeR.Infrastructure.Interfaces.AdlEventModel;
using PostSharp.Aspects;


namespace BL.PanelDetections.Alert
{
    ///Name:EHCP_EVENT_TIME_ZONE_DATA_CHECK
    /// <EventSummary>
    ///Time zone protocol: Version of data, Time zone DB Id & OlsonId
    /// </EventSummary>
    ///<EventRemarks>
    ///
    /// </EventRemarks>
    ///<EventLevel>
    ///Debug
    /// </EventLevel>    
    ///<EventType>
    ///Protocol
    /// </EventType>    
    /// <KnowledgeDocReference>
    ///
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
    public class EHCP_EVENT_TIME_ZONE_DATA_CHECK : EHCP_EVENT_MESSAGE, IEHCP_EVENT_TIME_ZONE_DATA_CHECK
    {
        /// <summary>
        /// The class is marked Serializable, so these field names form part of the stored shape;
        /// renaming them can break reading of previously serialized events.
        /// </summary>
        private int _protocolVersion;
        
        /// <summary>
        /// Defaults to 0 when never assigned, so a zero id may mean either a real entry or that no
        /// id was supplied.
        /// </summary>
        private int _timezoneId;
        
        /// <summary>
        /// Kept separately from the numeric id and never cross-checked here, so the two can
        /// disagree; matching them is left to whoever consumes the event.
        /// </summary>
        private string _olsonId;
        
        ///<Description>
        ///Version of Time zone data
        /// </Description>
        ///<ValidationCriteria>
        ///valid
        /// </ValidationCriteria>
        ///<LegalValues>
        ///null
        /// </LegalValues>
        public int ProtocolVersion
        {
            get
            {
                return this._protocolVersion;
            }
            // Accepts any int, including zero or negative versions, without validation.
            set
            {
                this._protocolVersion = value;
            }
        }
        
        ///<Description>
        ///Time zone Id based on data from external DataBase
        /// </Description>
        ///<ValidationCriteria>
        ///OlsonId to match to the TimeZoneOlson
        /// </ValidationCriteria>
        ///<LegalValues>
        ///null
        /// </LegalValues>
        public int TimezoneId
        {
            get
            {
                return this._timezoneId;
            }
            // Stores the id as given; nothing here confirms that it corresponds to the Olson id
            // set on the same event.
            set
            {
                this._timezoneId = value;
            }
        }
        
        ///<Description>
        ///Olson Id based on Source DB details
        /// </Description>
        ///<ValidationCriteria>
        ///Valid Olson Id per IEEE specification
        /// </ValidationCriteria>
        ///<LegalValues>
        ///null
        /// </LegalValues>
        public string OlsonId
        {
            get
            {
                return this._olsonId;
            }
            // Stores the string unchanged, so null, empty or unrecognised zone names are kept and
            // passed on as they are.
            set
            {
                this._olsonId = value;
            }
        }
    }
}
