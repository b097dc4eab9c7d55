/*
 * Carries a time zone change event, holding the previous and new zone both as nullable numeric ids
 * and as Olson id strings, and renders only the new numeric id as a short tagged string.
 */
namespace BL.PanelDetections.Alert
{
    using System;
    using System.Runtime.Serialization;


    [Serializable()]
    [DataContract]
    public class EHCP_EVENT_TIME_ZONE_CHANGED : EHCP_EVENT_MESSAGE, WeR.Infrastructure.Interfaces.AdlEventModel.IEHCP_EVENT_TIME_ZONE_CHANGED
    {
        /// <summary>
        /// Nullable, so a missing numeric id stays distinct from an id of zero.
        /// </summary>
        int? _PreviousTimeZoneId;
        int? _NewTimeZoneId;
        /// <summary>
        /// Olson ids are set separately from the numeric ids, and nothing here keeps the two in
        /// step.
        /// </summary>
        string _PreviousOlsonId;
        string _NewOlsonId;

        #region C'tor
        public EHCP_EVENT_TIME_ZONE_CHANGED()
        {
        }
        #endregion

        #region Properties
        public int? PreviousTimeZoneId
        {
            get { return _PreviousTimeZoneId; }
            set { _PreviousTimeZoneId = value; }
        }

        public int? NewTimeZoneId
        {
            get { return _NewTimeZoneId; }
            set { _NewTimeZoneId = value; }
        }

        public string PreviousOlsonId
        {
            get { return _PreviousOlsonId; }
            set { _PreviousOlsonId = value; }
        }

        public string NewOlsonId
        {
            get { return _NewOlsonId; }
            set { _NewOlsonId = value; }
        }
        #endregion

        #region Methods
        public override string ToString()
        {
            // Doubled braces print as literal braces, so a new id of 5 gives "#{tz}5". With no new
            // id the result is empty.
            return NewTimeZoneId.HasValue ? string.Format("#{{tz}}{0}", NewTimeZoneId.Value) : string.Empty;
        }
        #endregion
    }
}
