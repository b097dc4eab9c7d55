/*
 * Records a panel test start or stop by parsing a start trigger and a time limit from fixed
 * positions in a message string; the two-argument constructor sets IsStart, then parses.
 */
using System;
using System.Globalization;
using WeR.Infrastructure.Interfaces.AdlEventModel;

namespace BL.PanelDetections.Alert
{
    [Serializable]
    public class PanelTestStatusLog : IPanelTestStatusLog
    {
        private bool _isStart;
        private int _startTrigger;
        private int _timeLimit;

        public PanelTestStatusLog()
        {
        }

        public PanelTestStatusLog(string message, bool isStart) : this()
        {
            this.IsStart = isStart;
            FromMessage(message);
        }

        public bool IsStart { get { return _isStart; } set { _isStart = value; } }
        public int StartTrigger { get { return _startTrigger; } set { _startTrigger = value; } }
        public int TimeLimit { get { return _timeLimit; } set { _timeLimit = value; } }

        /// <summary>
        /// Needs at least seven characters: index 4 is one decimal digit and indexes 5–6 a hex
        /// byte, so "xxxx31E" gives StartTrigger 3 and TimeLimit 30. Shorter or non-numeric input
        /// throws.
        /// </summary>
        public void FromMessage(string message)
        {
            StartTrigger = int.Parse(message.Substring(4, 1));
            TimeLimit = int.Parse(message.Substring(5, 2), NumberStyles.HexNumber);
        }
    }
}
