/*
 * Declares a time zone missing event, serializable as a data contract, that adds no members and
 * carries only what EHCP_EVENT_MESSAGE holds.
 */
using System;
using BL.PanelDetections.Alert;
using WeR.Infrastructure.Interfaces.AdlEventModel;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace BL.PanelDetections.Alert
{
    [Serializable]
    [DataContract]
    public class EHCP_EVENT_TIME_ZONE_MISSING : EHCP_EVENT_MESSAGE, IEHCP_EVENT_TIME_ZONE_MISSING
    {
    }
}
