/*
 * Holds a panel AC power fail event with the minutes since power failed; the constructor only
 * calls the base one, so nothing in this class fills that value.
 */
using System;


using WeR.Infrastructure.Enums.AdlEventModel;
using WeR.Infrastructure.Interfaces.AdlEventModel;
using WeR.Infrastructure.Interfaces.Parsing;

namespace BL.PanelDetections.Alert
{
    [Serializable]
    public class EHCP_EVENT_PANEL_AC_POWER_FAIL : EHCP_EVENT_MESSAGE, IEHCP_EVENT_PANEL_AC_POWER_FAIL
    {
        private int _timeSincePowerFailInMinutes;
        public int timeSincePowerFailInMinutes { get => _timeSincePowerFailInMinutes; set => _timeSincePowerFailInMinutes = value; }

        public EHCP_EVENT_PANEL_AC_POWER_FAIL() : base()
        {
        }
    }
}
