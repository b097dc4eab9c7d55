/*
 * A serializable event message that adds an activity period, a duration and an activity type to
 * its base message for the possible-fall interface; each property only stores and returns its
 * backing field.
 */
using System;
using WeR.Infrastructure.Interfaces.AdlEventModel;

#pragma warning disable 1591
namespace BL.PanelDetections.Alert
{
    [Serializable()]
    public class EHCP_EVENT_POSSIBLE_FALL_ALERT : EHCP_EVENT_MESSAGE, IEHCP_EVENT_POSSIBLE_FALL_ALERT
    {
        private int myactiviyPeriodStartTimeMinutes;
        public int activiyPeriodStartTimeMinutes
        {
            get { return myactiviyPeriodStartTimeMinutes; }
            set { myactiviyPeriodStartTimeMinutes = value; }
        }

        private int myactiviyPeriodEndTimeMinutes;
        /// <summary>
        /// Nothing ties the end to the start or to durationMinutes, so callers must keep them
        /// consistent.
        /// </summary>
        public int activiyPeriodEndTimeMinutes
        {
            get { return myactiviyPeriodEndTimeMinutes; }
            set { myactiviyPeriodEndTimeMinutes = value; }
        }

        private int mydurationMinutes;
        public int durationMinutes
        {
            get { return mydurationMinutes; }
            set { mydurationMinutes = value; }
        }

        private WeR.Infrastructure.Enums.ActivityType myactivityType;
        /// <summary>
        /// Holds whichever enum value was assigned, or the enum's zero value if never set.
        /// </summary>
        public WeR.Infrastructure.Enums.ActivityType activityType
        {
            get { return myactivityType; }
            set { myactivityType = value; }
        }



    }
}
#pragma warning restore 1591
