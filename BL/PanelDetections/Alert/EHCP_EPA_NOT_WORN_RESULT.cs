/*
 * Marker event message type that adds no members beyond its base class and interface.
 */
using System;
using WeR.Infrastructure.Interfaces.AdlEventModel;
using WeR.Infrastructure.Interfaces.Parsing;

namespace BL.PanelDetections.Alert
{
    [Serializable]
    public class EHCP_EPA_NOT_WORN_RESULT : EHCP_EVENT_MESSAGE, IEHCP_EPA_NOT_WORN
    {
        
    }
}
