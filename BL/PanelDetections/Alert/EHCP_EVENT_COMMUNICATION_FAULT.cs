/*
 * Holds the extra data a communication-fault event carries on top of the base event message. It
 * adds a transmission type string and the minutes since the failure was detected, each stored in a
 * plain backing field behind a property marked LoggableAspect.
 */
using System;

using WeR.Infrastructure.Enums;
using System.ComponentModel.DataAnnotations;
using WeR.Infrastructure.Utility.AOP;
using WeR.Infrastructure.Interfaces.AdlEventModel;

namespace BL.PanelDetections.Alert
{
    [Serializable]
    public class EHCP_EVENT_COMMUNICATION_FAULT : EHCP_EVENT_MESSAGE, IEHCP_EVENT_COMMUNICATION_FAULT
    {
        #region IEHCP_EVENT_COMMUNICATION_FAULT implementation
        /// <summary>
        /// Stays null until a caller sets it.
        /// </summary>
        private string _transmitionType = null;
        [LoggableAspect]
        public string transmitionType { get { return _transmitionType; } set { _transmitionType = value; } }

        /// <summary>
        /// Starts at 0, so an unset value reads as zero minutes.
        /// </summary>
        private int _timeSinceFailureDetectedMinutes = 0;
        [LoggableAspect]
        public int timeSinceFailureDetectedMinutes { get { return _timeSinceFailureDetectedMinutes; } set { _timeSinceFailureDetectedMinutes = value; } }

        #endregion
    }
}
