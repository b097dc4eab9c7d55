/*
 * Carries a voice panic alarm on top of the base event message and renders the alarm's confidence
 * level as its text form.
 */
using System;
using WeR.Infrastructure.Interfaces.AdlEventModel;
namespace BL.PanelDetections.Alert
{
    [Serializable]
    public class EHCP_VOICE_PANIC_ALARM_RESULT : EHCP_EVENT_MESSAGE, IEHCP_VOICE_PANIC_ALARM
    {
       

        private IVoicePanicAlarm _voicePanicAlarm;

        public IVoicePanicAlarm VoicePanicAlarm
        {
            get
            {
                return _voicePanicAlarm;
            }
            set
            {
                _voicePanicAlarm = value;
            }
        }

        public override string ToString()
        {
            // Yields an empty string when the alarm has no confidence level, otherwise that
            // level's value; VoicePanicAlarm must be assigned before this runs.
            return VoicePanicAlarm.ConfidenceLevel == null ? string.Empty : VoicePanicAlarm.ConfidenceLevel.Value.ToString();
        }
    }
}
