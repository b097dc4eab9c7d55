using System;
using WeR.Infrastructure.Enums;
using WeR.Infrastructure.Interfaces.ServerEvent;

namespace WeR.Infrastructure.Entites
{
    /// <summary>
    /// An event that the server raised about a panel; it travels as its JSON.
    /// </summary>
    public class PanelServerEvent : IServerEvent
    {
        public ServerEventTypesEnum ServerEventType { get; set; }

        public int PanelId { get; set; }

        public string Account { get; set; }

        public string DeviceId { get; set; }

        public DateTime LocalTime { get; set; }

        public DateTime UtcTime { get; set; }

        public DateTime ServerTime { get; set; }

        public DateTime ServerUtcTime { get; set; }

        public string SenderId { get; set; }

        public string SenderType { get; set; }
    }
}
