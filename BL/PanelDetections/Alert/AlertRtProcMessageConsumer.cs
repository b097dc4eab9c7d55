/*
 * Handles one real-time alert per call, where the payload carries the alert as base64
 * BinaryFormatter data plus its raw fields. The raw fields are stored first. The decoded alert
 * then either updates the stored alert with the same raw id, through every resolved existing-event
 * updater, or, when there is none, goes to each state handler whose ShouldRun accepts it. A
 * handler that reports NewEvent has the DAL open an event. Either way the alert is then published
 * to the event uploader and an OK response returned; any exception is logged and null returned.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using ServiceBroker.Infrastructure.Dto;
using ServiceBroker.Infrastructure.Interfaces;
using ServiceBroker.Infrastructure.Interfaces.Consumer;
using ServiceBroker.Infrastructure.Interfaces.Payloads;
using WeR.Infrastructure.Enums;
using WeR.Infrastructure.Enums.AdlEventModel;
using WeR.Infrastructure.Infrastructure.Ioc;
using WeR.Infrastructure.Interfaces.AdlEventModel;
using WeR.Infrastructure.Interfaces.AdlEventModel.Extentions;
using WeR.Infrastructure.Interfaces.Alerts;
using WeR.Infrastructure.Interfaces.Panel;
using WeR.Infrastructure.Logging;
using WeR.Infrastructure.Logging.Entites;

namespace BL.PanelDetections.Alert
{
    /// <summary>
    /// Consumes the real-time alerts that the parser publishes: stores each one, updates the stored
    /// alert it repeats or else lets the alert state handlers close or open events, and hands it to
    /// the event uploader. A failure is retried.
    /// </summary>
    public class AlertRtProcMessageConsumer : IServiceBrokerMessageConsumerBlMessageHandler<IAlertRtProcServerMessagePayload>
    {
        /// <summary>
        /// Name under which PanelDetectionsContainerFactory registers this consumer as an
        /// IServiceBrokerMessageConsumer.
        /// </summary>
        public static string RegistrationName = "AlertRtProc";

        /// <summary> The alert type of an event that a state handler opens: the type that the same handler's restore closes. </summary>
        private static readonly Dictionary<EHCP_EVENT, E_AlertType> OpenedEventAlertTypes = new Dictionary<EHCP_EVENT, E_AlertType>
        {
            [EHCP_EVENT.MOBILE_BLE_STATUS_RESULT] = E_AlertType.EHS_MOBILE_BLE_OFF,
            [EHCP_EVENT.MOBILE_APPLICATION_LOCATION_SERVICES] = E_AlertType.EHS_MOBILE_APPLICATION_LOCATION_SERVICES_OFF,
            [EHCP_EVENT.PAIRED_DEVICE_BATTERY_STATUS] = E_AlertType.EHS_PAIRED_DEVICE_BATTERY_OK
        };

        private readonly IAlertHandler _alertHandler;
        private readonly IExistingEventsHandler _existingEventsHandler;
        private readonly IAlertsDal _alertsDal;
        private readonly EventUploaderPublisher _eventUploaderPublisher;
        private readonly Logger _logger = new Logger(typeof(AlertRtProcMessageConsumer), WeRLogicalUnit.AlertConsumers);
        private readonly ServiceBrokerMessageConverter<IAlertRtProcServerMessagePayload> _messagePayloadConverter =
            new ServiceBrokerMessageConverter<IAlertRtProcServerMessagePayload>();

        public AlertRtProcMessageConsumer(IAlertHandler alertHandler, IExistingEventsHandler existingEventsHandler, IAlertsDal alertsDal, EventUploaderPublisher eventUploaderPublisher)
        {
            _alertHandler = alertHandler;
            _existingEventsHandler = existingEventsHandler;
            _alertsDal = alertsDal;
            _eventUploaderPublisher = eventUploaderPublisher;
        }

        public MessageConsumerResponse HandleMessage(IServerMessagePayload message)
        {
            // Converts the generic broker payload to the alert payload type and runs the typed
            // overload.
            return HandleMessage(_messagePayloadConverter.GetMessage(message));
        }

        public MessageConsumerResponse HandleMessage(IAlertRtProcServerMessagePayload message)
        {
            try
            {
                IAlertMsg alertMsg;
                // Decoding the base64 text gives the bytes that BinaryFormatter reads back into an
                // IAlertMsg; bad base64 or data of another type throws here and ends in the catch.
                using (var stream = new MemoryStream(Convert.FromBase64String(message.SerializedHealthCareEventsMessage)))
                {
                    alertMsg = (IAlertMsg)new BinaryFormatter().Deserialize(stream);
                }

                // The raw fields are written before any event logic runs, so a later exception
                // does not skip this call.
                _alertHandler.AddAlertRtProc(message.iCpId, message.iDevId, message.dTime, message.dLogTime, message.iType,
                    message.iParam1, message.iParam2, message.iParam3, message.iParam4, message.iParam5,
                    message.iState, message.originalMsg, alertMsg.PanelUtcTime, alertMsg.ServerUtcTime);

                var existingAlert = _existingEventsHandler.GetExistingAlertMsgByRawId(alertMsg.AlertRawId);
                if (existingAlert != null)
                {
                    foreach (var updater in IocManager.Instance.ResolveAll<IExistingEventUpdater>())
                    {
                        updater.Update(alertMsg, existingAlert);
                    }
                }
                else
                {
                    // A code missing from the table leaves alertType at the enum's default value,
                    // which is still passed to the handlers and to OpenEvent; for example,
                    // MOBILE_BLE_STATUS_RESULT gives EHS_MOBILE_BLE_OFF.
                    OpenedEventAlertTypes.TryGetValue(alertMsg.SpecificEvent.ehcpEvent, out var alertType);
                    // Handlers are resolved on every message, and more than one may accept the
                    // alert; each one that reports NewEvent opens its own event, so one alert can
                    // open several.
                    foreach (var stateHandler in IocManager.Instance.ResolveAll<IAlertStateHandler>().Where(o => o.ShouldRun(alertMsg)))
                    {
                        if (stateHandler.HandleEventState(alertMsg, alertType).EventState == EventState.NewEvent)
                        {
                            _alertsDal.OpenEvent(alertMsg, alertType);
                        }
                    }
                }

                // Reached from both branches; a failure here lands in the catch after the alert
                // was already stored.
                _eventUploaderPublisher.Publish(alertMsg);
                return MessageConsumerResponse.CreateOk();
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
            }

            // Reached only after an exception: the caller gets null instead of an OK response.
            return null;
        }

        public void Dispose()
        {
        }
    }
}
