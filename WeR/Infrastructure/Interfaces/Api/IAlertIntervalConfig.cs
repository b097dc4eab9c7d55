using WeR.Infrastructure.Enums.AdlEventModel;

namespace WeR.Infrastructure.Interfaces.Api
{
    public interface IAlertIntervalConfig
    {
        int VendorId { get; set; }

        int ServiceType { get; set; }

        EHCP_EVENT NotificationType { get; set; }

        int DeviceType { get; set; }

        int Interval { get; set; }
    }
}
