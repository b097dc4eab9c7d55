using System;
using WeR.Infrastructure.Enums;

namespace WeR.Infrastructure.Interfaces.ServerEvent
{
    /// <summary>
    /// An event that the server itself raises, about a panel and one of its devices.
    /// </summary>
    public interface IServerEvent
    {
        ServerEventTypesEnum ServerEventType { get; set; }

        int PanelId { get; set; }

        string Account { get; set; }

        string DeviceId { get; set; }

        DateTime LocalTime { get; set; }

        DateTime UtcTime { get; set; }

        DateTime ServerTime { get; set; }

        DateTime ServerUtcTime { get; set; }

        string SenderId { get; set; }

        string SenderType { get; set; }
    }
}
