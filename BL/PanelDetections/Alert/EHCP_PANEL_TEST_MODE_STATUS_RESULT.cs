/*
 * Holds a panel test status log in PanelStatus, which stays null until assigned; the class adds no
 * parsing or other behaviour to its base.
 */
using System;
using WeR.Infrastructure.Enums.AdlEventModel;
using WeR.Infrastructure.Interfaces.AdlEventModel;
using WeR.Infrastructure.Interfaces.Parsing;

namespace BL.PanelDetections.Alert
{
    [Serializable]
    public class EHCP_PANEL_TEST_MODE_STATUS_RESULT : EHCP_EVENT_MESSAGE, IEHCP_PANEL_TEST_MODE_STATUS
    {
        private IPanelTestStatusLog _panelStatus = null;
        public IPanelTestStatusLog PanelStatus { get => _panelStatus; set => _panelStatus = value; }

        
    }
}
