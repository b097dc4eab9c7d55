/*
 * Carries an extreme-temperature reading as an event message, adding a measured temperature and a
 * threshold value to the data inherited from EHCP_EVENT_MESSAGE.
 */
using System;
using WeR.Infrastructure.Enums.AdlEventModel;
using WeR.Infrastructure.Interfaces.AdlEventModel;
using PostSharp.Aspects;


namespace BL.PanelDetections.Alert
{
    [LogAspect]
    [Serializable]
    public class EHCP_EVENT_EXTREME_TEMPERATURE_ALERT : EHCP_EVENT_MESSAGE, IEHCP_EVENT_EXTREME_TEMPERATURE_ALERT
    {

        #region IEHCP_EVENT_EXTREME_TEMPERATURE_ALERT Members

        /// <summary>
        /// Both integers default to 0, and no unit or range is checked here.
        /// </summary>
        private Int32 measuredTemperature;
        private Int32 temperatureThreshold;


        #region Implementation of IEHCP_EVENT_EXTREME_TEMPERATURE_ALERT

        /// <summary>
        /// Values are stored as given and never compared with the threshold, so a measured 70 with
        /// a threshold of 80 is accepted just as 90 would be.
        /// </summary>
        public Int32 MeasuredTemperature
        {
            get
            {
                return measuredTemperature;
            }
            set
            {
                if (measuredTemperature != value)
                {
                    measuredTemperature = value;
                }
            }
        }

        public Int32 TemperatureThreshold
        {
            get
            {
                return temperatureThreshold;
            }
            set
            {
                if (temperatureThreshold != value)
                {
                    temperatureThreshold = value;
                }
            }
        }

        #endregion Implementation of IEHCP_EVENT_EXTREME_TEMPERATURE_ALERT

        #endregion IEHCP_EVENT_EXTREME_TEMPERATURE_ALERT Members
    }
}
