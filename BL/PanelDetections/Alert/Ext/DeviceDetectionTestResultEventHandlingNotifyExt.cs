/*
 * Turns a device detection test result event into a client-update message and publishes it through
 * the "ClientUpdates" publisher. ShouldRun screens by event type. Notify repeats that check, then
 * reads the test id, device id, tamper and low-battery flags, RF level and activity-type display
 * string from the event's device status. It passes these to the payload factory, wraps the payload
 * with the server message builder and publishes it. Any exception is logged, not rethrown.
 */
using ServiceBroker.Infrastructure.Cache;
using ServiceBroker.Infrastructure.Interfaces.Payloads.ClientUpdates;
using System;
using WeR.Infrastructure.Enums;
using WeR.Infrastructure.Enums.AdlEventModel;
using WeR.Infrastructure.Interfaces;
using WeR.Infrastructure.Interfaces.AdlEventModel;
using WeR.Infrastructure.Interfaces.Panel;
using WeR.Infrastructure.Logging;
using WeR.Infrastructure.Logging.Entites;

namespace BL.PanelDetections.Alert.Ext
{
    public class DeviceDetectionTestResultEventHandlingNotifyExt : IAdlEventHandlingNotifyExt
    {
        private readonly IClientUpdatesServerMessagePayloadFactory _clientUpdatesServerMessagePayloadFactory;
        private readonly ServiceBroker.Infrastructure.Interfaces.IServerMessageBuilder _serverMessageBuilder;
        private readonly Logger logger = new Logger(typeof(DeviceDetectionTestResultEventHandlingNotifyExt), WeRLogicalUnit.AlertManager);

        public DeviceDetectionTestResultEventHandlingNotifyExt(IClientUpdatesServerMessagePayloadFactory clientUpdatesServerMessagePayloadFactory, ServiceBroker.Infrastructure.Interfaces.IServerMessageBuilder serverMessageBuilder)
        {
            _clientUpdatesServerMessagePayloadFactory = clientUpdatesServerMessagePayloadFactory;
            _serverMessageBuilder = serverMessageBuilder;
        }

        public void Notify(IAlertMsg message)
        {
            try
            {
                // The type test repeats ShouldRun's check, so Notify returns quietly if it is
                // called on its own; it also binds the typed event for the reads below.
                if (!(message.SpecificEvent is EHCP_DEVICE_DETECTION_TEST_RESULT detectionTestMessage)) return;
                // The using declaration disposes the proxy when the try block exits, including
                // when a later step throws.
                using var publisher = ServiceBrokerCache.Instance.GetPublisherProxy("ClientUpdates");
                var messagePayload = _clientUpdatesServerMessagePayloadFactory.GetDeviceDetectionTestResultPayload(message.PanelId, detectionTestMessage.DeviceStatus.TestId, detectionTestMessage.DeviceStatus.DeviceId,
                    detectionTestMessage.DeviceStatus.IsTampered, detectionTestMessage.DeviceStatus.IsBatteryLow, detectionTestMessage.DeviceStatus.RfLevel, detectionTestMessage.DeviceStatus.ActivityType.GetDisplayString());

                var serverMessage = _serverMessageBuilder.Build(messagePayload);

                // Reading .Result makes Notify wait for the publish to finish, so a failed publish
                // throws here and is caught below.
                var publishResult = publisher.Publish(serverMessage).Result;
            }
            catch(Exception ex)
            {
                // Errors are only logged, so the caller never sees Notify fail.
                logger.Error(ex);
            }
        }

        public bool ShouldRun(IAlertMsg message)
        {
            return message.SpecificEvent is EHCP_DEVICE_DETECTION_TEST_RESULT;
        }
    }
}
