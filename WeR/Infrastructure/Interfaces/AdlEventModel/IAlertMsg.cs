using System;
using WeR.Infrastructure.Enums.AdlEventModel;
using WeR.Infrastructure.ServicePackages;

namespace WeR.Infrastructure.Interfaces.AdlEventModel
{
    /// <summary>
    /// A parsed panel alert message.
    /// </summary>
    public interface IAlertMsg : IBaseADLMessage
    {
        /// <summary> The message as Base64 text, to carry it between services. </summary>
        string Serialize();

        string OriginalMessage { get; set; }
        int PanelId { get; }
        DateTime PanelUtcTime { get; set; }
        DateTime PanelTime { get; set; }
        DateTime ServerTime { get; set; }
        DateTime ServerUtcTime { get; set; }
        EVENT_TYPE EventType { get; set; }
        DEVICE_TYPE DeviceType { get; set; }
        IEHCP_EVENT_MESSAGE SpecificEvent { get; set; }
        IAlertAttributeCollection AlertAttributes { get; set; }
        Guid AlertRawId { get; set; }

        ICorePanelInformation ToCorePanelInformation();
    }
}
