/*
 * Builds typed client-update payloads by delegating to its own ServerMessagePayloadFactory and
 * then copying the arguments onto the payload. Build<T> is the general path, limited to
 * IClientUpdatesPayloadBase types. Each Get…Payload method builds one kind and fills all of its
 * fields, so callers do not set them one by one.
 */
using ServiceBroker.Infrastructure.Interfaces.Payloads.ClientUpdates;
using WeR.Infrastructure.Enums;

namespace ServiceBroker.Infrastructure.Messages
{
    public class ClientUpdatesServerMessagePayloadFactory : IClientUpdatesServerMessagePayloadFactory
    {
        /// <summary>
        /// Made here rather than injected, so every payload comes from ServerMessagePayloadFactory.
        /// </summary>
        private readonly ServerMessagePayloadFactory _payloadFactory = new ServerMessagePayloadFactory();

        public T Build<T>() where T : IClientUpdatesPayloadBase
        {
            return _payloadFactory.Build<T>();
        }

        public IGsmReceptionTestClientUpdatePayload GetGsmReceptionTestPaylod(int panelId, uint testSequenceId, int rssiLevel)
        {
            var payload = Build<IGsmReceptionTestClientUpdatePayload>();
            payload.PanelId = panelId;
            payload.TestSequenceId = testSequenceId;
            payload.RssiLevel = rssiLevel;
            return payload;
        }

        /// <summary>
        /// Each argument is copied without checks onto the property of the same name.
        /// </summary>
        public IDeviceDetectionTestResultClientUpdatePayload GetDeviceDetectionTestResultPayload(int panelId, uint testSequenceId, int deviceId, bool isTampered, BatteryStatus isBatteryLow, int rfLevel, string activityType)
        {
            var payload = Build<IDeviceDetectionTestResultClientUpdatePayload>();
            payload.PanelId = panelId;
            payload.TestSequenceId = testSequenceId;
            payload.DeviceId = deviceId;
            payload.IsTampered = isTampered;
            payload.IsBatteryLow = isBatteryLow;
            payload.RfLevel = rfLevel;
            payload.ActivityType = activityType;
            return payload;
        }

        public IPanelTestModeStartStatusClientUpdatePayload GetPanelTestModeStartStatusPayload(int panelId, int startTrigger, int timeLimit)
        {
            var payload = Build<IPanelTestModeStartStatusClientUpdatePayload>();
            payload.PanelId = panelId;
            payload.StartTrigger = startTrigger;
            payload.TimeLimit = timeLimit;
            return payload;
        }

        /// <summary>
        /// The end-of-test payload carries only the panel id.
        /// </summary>
        public IPanelTestModeEndStatusClientUpdatePayload GetPanelTestModeEndStatusPayload(int panelId)
        {
            var payload = Build<IPanelTestModeEndStatusClientUpdatePayload>();
            payload.PanelId = panelId;
            return payload;
        }
    }
}
