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
        int ServiceType { get; set; }
        int VendorId { get; }
        IVendorServicePackage ServicePackage { get; }
        int MessageCounter { get; set; }
        bool IsAckOk { get; set; }
        int? OffsetFromUtc { get; set; }
        DateTime PanelUtcTime { get; set; }
        DateTime PanelTime { get; set; }
        DateTime ServerTime { get; set; }
        DateTime ServerUtcTime { get; set; }
        DateTime CreateDate { get; set; }
        PROTOCOL_TYPE TypeOfProtocol { get; set; }
        EVENT_TYPE EventType { get; set; }
        DEVICE_TYPE DeviceType { get; set; }
        string DeviceLabel { get; set; }
        DualCommunicationStatusTypes DualCommunicationStatusType { get; set; }
        IEHCP_EVENT_MESSAGE SpecificEvent { get; set; }
        bool AlertAdded { get; set; }
        int Id { get; }
        int SubscriberId { get; set; }
        IAlertAttributeCollection AlertAttributes { get; set; }
        IAlertAccountDetails AccountDetails { get; }
        IAlertPanelDetails PanelDetails { get; }
        Guid AlertRawId { get; set; }

        ICorePanelInformation ToCorePanelInformation();

        bool IsMobile();
    }
}
