/*
 * Parses an accelerometer activity event's fixed-width data string into a device number, a
 * compliance code and three nullable step counts. LoadFromMessage slices input.EventData by
 * position and hands each step slice to GetPeriodSteps, which turns hex text into an int or null.
 */
using System;
using WeR.Infrastructure.Enums.AdlEventModel;
using WeR.Infrastructure.Interfaces.AdlEventModel;
using WeR.Infrastructure.Interfaces.Parsing;

namespace BL.PanelDetections.Alert
{
    [Serializable]
    public class EHCP_EVENT_Accelerometer_Activity_Information : EHCP_EVENT_MESSAGE, IEHCP_EVENT_Accelerometer_Activity_Information
    {
        public EHCP_EVENT_Accelerometer_Activity_Information() : base()
        {
            this.ehcpEvent = EHCP_EVENT.ACCELROMETER_SHAKING;
            this.firstPeriodSteps = null;
            this.secondPeriodSteps = null;
            this.thirdPeriodSteps = null;
        }
        
        private string _Compliance;
        public string Compliance { get => _Compliance; set => _Compliance = value; }

        
        private int? _firstPeriodSteps;
        public int? firstPeriodSteps { get => _firstPeriodSteps; set => _firstPeriodSteps = value; }

        

        private int? _secondPeriodSteps;
        public int? secondPeriodSteps { get => _secondPeriodSteps; set => _secondPeriodSteps = value; }

        
        
       private int? _thirdPeriodSteps;
        public int? thirdPeriodSteps { get => _thirdPeriodSteps; set => _thirdPeriodSteps = value; }

        
        
        protected override void LoadFromMessage(EventMessageParserInputDto input)
        {
            string eventData = input.EventData;

            // Layout: chars 0–2 are a decimal device number, 3–8 compliance text, then 4-char hex
            // step fields at 9, 13 and 17; data shorter than 21 chars makes Substring throw.
            deviceNumber = int.Parse(eventData.Substring(0, 3));
            Compliance = eventData.Substring(3, 6);
            firstPeriodSteps = GetPeriodSteps(eventData.Substring(9, 4));
            secondPeriodSteps = GetPeriodSteps(eventData.Substring(13, 4));
            thirdPeriodSteps = GetPeriodSteps(eventData.Substring(17, 4));
        }

        private int? GetPeriodSteps(string steps)
        {
            // "FFFF" in any letter case means no count and yields null; otherwise the text is read
            // as hex, e.g. "00A3" gives 163, and non-hex text throws FormatException.
            if (steps.Equals("FFFF", StringComparison.CurrentCultureIgnoreCase))
            {
                return null;
            }
            int? periodSteps = int.Parse(steps, System.Globalization.NumberStyles.HexNumber);
            thirdPeriodSteps = periodSteps;
            return periodSteps;
        }
    }
}
