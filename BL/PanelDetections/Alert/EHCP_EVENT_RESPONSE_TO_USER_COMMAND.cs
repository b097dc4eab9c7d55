using System;

namespace BL.PanelDetections.Alert
{
    /// <summary>
    /// A panel's response to a user command: the command it answers and the response code.
    /// </summary>
    [Serializable]
    public class EHCP_EVENT_RESPONSE_TO_USER_COMMAND : EHCP_EVENT_MESSAGE
    {
        public int commandidentifier { get; set; }
        public int responseCode { get; set; }
    }
}
