/*
 * Holds values read by character position from a text message. The string constructor fills them
 * through FromMessage, and the parameterless one leaves them at their defaults.
 */
using System;
using WeR.Infrastructure.Interfaces.AdlEventModel;
using WeR.Infrastructure.Enums;
using System.Globalization;


namespace BL.PanelDetections.Alert
{
    [Serializable]
    public class VoicePanicAlarm : IVoicePanicAlarm
    {

        private int _AlarmType;
        private int? _rssRadioPercentage;
        private int? _ConfidenceLevel;
        private int? _DeviceNumber;



        public VoicePanicAlarm() { }

        public VoicePanicAlarm(string fromMsg)
            : this()
        {
            FromMessage(fromMsg);
        }


        public int AlarmType { get 
        { 
            return _AlarmType; 
        } 
            set{
                _AlarmType=value;} }
        public int? rssRadioPercentage {
            get 
            { 
                return _rssRadioPercentage; 
            }
            set
            {
                _rssRadioPercentage = value;
            }
        }
        public int? ConfidenceLevel { 
            get 
            { 
                return _ConfidenceLevel; 
            }
            set
            {
                _ConfidenceLevel = value;
            }
        }
        public int? DeviceNumber
        {
            get
            {
                return _DeviceNumber;
            }
            set
            {
                _DeviceNumber = value;
            }
        }



        public void FromMessage(string message)
        {
            // If the message is too short or malformed, the exception is swallowed: fields parsed
            // before the failure keep their new values and later ones keep their old ones.
            try
            {
                AlarmType = int.Parse(message.Substring(4, 1));
                // Two hex digits at index 5, so the range is 0 to 255; for example "1F" gives 31.
                ConfidenceLevel = int.Parse((message.Substring(5, 2)), NumberStyles.AllowHexSpecifier);
                // Three decimal digits at indexes 7 to 9, so a full parse needs at least 10
                // characters.
                DeviceNumber = int.Parse((message.Substring(7, 3)));
                rssRadioPercentage = null;
            }
            catch (Exception ex)
            {

            }
        } 
    }
}
