/*
 * Carries a signal-duration alert as a serializable message, adding six values to the base
 * message; each public property reads and writes its own private field with no checks or
 * conversion, so values come out exactly as set.
 */
using System;
using WeR.DataAccess;
using WeR.Infrastructure;
using WeR.Infrastructure.Enums;
using WeR.Infrastructure.Interfaces;
using WeR.Infrastructure.Interfaces.AdlEventModel;

namespace BL.PanelDetections.Alert
{
    /// <summary>
    /// ADL alert for SIGNAL DURATION.
    /// </summary>
    [Serializable]
    public class EHCP_EVENT_SIGNAL_DURATION_LIMITATION_EXCEEDED : EHCP_EVENT_MESSAGE, IEHCP_EVENT_SIGNAL_DURATION_LIMITATION_EXCEEDED
    {
        /// <summary>
        /// The period bounds are plain strings, so callers must supply them already formatted;
        /// nothing here parses or compares them.
        /// </summary>
        private string startTime;
        private string endTime;
        private int duration;
        private int contactState;
        private ActivityType activity;
        private int ruleId;

        public string activiyPeriodStartTimeMinutes { get => startTime; set => startTime = value; }
        public string activiyPeriodEndTimeMinutes { get => endTime; set => endTime = value; }
        public int durationMinutes { get => duration; set => duration = value; }
        public int magneicContactState { get => contactState; set => contactState = value; }
        public ActivityType activityType { get => activity; set => activity = value; }
        public int RuleId { get => ruleId; set => ruleId = value; }
    }
}
