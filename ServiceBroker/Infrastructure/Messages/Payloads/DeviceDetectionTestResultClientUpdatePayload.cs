/*
 * Client update of the DeviceDetectionTestResultClientUpdate type: one device's result within a
 * panel's test sequence. IsBatteryLow holds a BatteryStatus value rather than a flag.
 */
using ServiceBroker.Infrastructure.Interfaces.Payloads.ClientUpdates;
using WeR.Infrastructure.Enums;

namespace ServiceBroker.Infrastructure.Messages.Payloads
{
    public class DeviceDetectionTestResultClientUpdatePayload : ServerMessagePayloadBase, IDeviceDetectionTestResultClientUpdatePayload
    {
        public int PanelId { get; set; }

        public uint TestSequenceId { get; set; }

        public int DeviceId { get; set; }

        public string ActivityType { get; set; }

        public bool IsTampered { get; set; }

        public BatteryStatus IsBatteryLow { get; set; }

        public int RfLevel { get; set; }
    }
}
