/*
 * Marker event message type with no members of its own beyond its base class and interface.
 */
using System;
using WeR.Infrastructure.Interfaces.AdlEventModel;
using WeR.Infrastructure.Interfaces.Parsing;

namespace BL.PanelDetections.Alert
{
    [Serializable]
    public class EHCP_MOBILE_APPLICATION_STATUS : EHCP_EVENT_MESSAGE, IEHCP_MOBILE_APPLICATION_STATUS
    {
        
    }
}
