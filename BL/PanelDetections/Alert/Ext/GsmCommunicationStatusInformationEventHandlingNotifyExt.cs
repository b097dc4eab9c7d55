/*
 * Publishes a GSM reception test result through the "ClientUpdates" publisher when the control
 * panel reports a test-type keep-alive status. ShouldRun accepts every EHCP_CP_STATUS_INFO event.
 * Notify sends only when the event is IM_ALIVE, the status log type is TEST, and both the signal
 * strength and the test sequence id are present. Any other status info is dropped without a
 * message. The payload is built from the panel id, sequence id and signal strength, wrapped by the
 * server message builder and published. Exceptions are logged, not rethrown.
 */
using ServiceBroker.Infrastructure.Cache;
using ServiceBroker.Infrastructure.Interfaces.Payloads.ClientUpdates;
using System;
using WeR.Infrastructure.Enums.AdlEventModel;
using WeR.Infrastructure.Interfaces;
using WeR.Infrastructure.Interfaces.AdlEventModel;
using WeR.Infrastructure.Interfaces.Panel;
using WeR.Infrastructure.Logging;
using WeR.Infrastructure.Logging.Entites;

namespace BL.PanelDetections.Alert.Ext
{
    public class GsmCommunicationStatusInformationEventHandlingNotifyExt : IAdlEventHandlingNotifyExt
    {
        private readonly IClientUpdatesServerMessagePayloadFactory _clientUpdatesServerMessagePayloadFactory;
        private readonly ServiceBroker.Infrastructure.Interfaces.IServerMessageBuilder _serverMessageBuilder;
        private readonly Logger logger = new Logger(typeof(GsmCommunicationStatusInformationEventHandlingNotifyExt), WeRLogicalUnit.AlertManager);

        public GsmCommunicationStatusInformationEventHandlingNotifyExt(IClientUpdatesServerMessagePayloadFactory clientUpdatesServerMessagePayloadFactory, ServiceBroker.Infrastructure.Interfaces.IServerMessageBuilder serverMessageBuilder)
        {
            _clientUpdatesServerMessagePayloadFactory = clientUpdatesServerMessagePayloadFactory;
            _serverMessageBuilder = serverMessageBuilder;
        }

        public void Notify(IAlertMsg message)
        {
            try
            {
                if (!(message.SpecificEvent is EHCP_CP_STATUS_INFO cpStatusInfoMessage)) return;
                // The proxy is obtained before the filters below, so it is created and disposed
                // even for status events that publish nothing.
                using var publisher = ServiceBrokerCache.Instance.GetPublisherProxy("ClientUpdates");
                // Status events that pass ShouldRun can still stop here. For example, an IM_ALIVE
                // event whose log type is not TEST sends nothing.
                if (cpStatusInfoMessage.ehcpEvent == EHCP_EVENT.IM_ALIVE && cpStatusInfoMessage.CpStatusLog.LogType == EventLogType.TEST)
                {
                    // Both nullable values must be set before .Value is read. If either is
                    // missing, the test result is skipped without logging.
                    if (cpStatusInfoMessage.CpStatusLog.RadioSignalStrengthIndicator.HasValue && cpStatusInfoMessage.CpStatusLog.TestSequenceId.HasValue)
                    {
                        var messagePayload = _clientUpdatesServerMessagePayloadFactory.GetGsmReceptionTestPaylod(message.PanelId, cpStatusInfoMessage.CpStatusLog.TestSequenceId.Value,
                            cpStatusInfoMessage.CpStatusLog.RadioSignalStrengthIndicator.Value);

                        var serverMessage = _serverMessageBuilder.Build(messagePayload);

                        // Reading .Result blocks until the publish completes, so a publish failure
                        // throws into the catch below.
                        var publishResult = publisher.Publish(serverMessage).Result;
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are only logged, so the caller never sees Notify fail.
                logger.Error(ex);
            }
        }

        public bool ShouldRun(IAlertMsg message)
        {
            return message.SpecificEvent is EHCP_CP_STATUS_INFO;
        }
    }
}
