/*
 * Receives service broker messages, picks a typed payload converter from the header's message
 * type, and routes the converted payload to the matching `HandleMessage` overload. Activity,
 * activity-byte and alert payloads go to a single `Parser` instance held by the consumer. USM
 * payloads go to the USM parser, server events to the server event handler, and panel records to
 * the panel information handler. Kafka and peripheral messages both go to the external system
 * handler. Handlers log failures and return `Ok`, `Nack` or null. `Dispose` releases the shared
 * parser.
 */
using System;

using WeR.Infrastructure.AOP;
using WeR.Infrastructure.Interfaces.PanelInformation;
using WeR.Infrastructure.Interfaces.KafkaEvents;
using WeR.Infrastructure.Interfaces.ServerEvent;
using WeR.Infrastructure.Enums;
using WeR.Infrastructure.Interfaces.Parsing;
using WeR.Infrastructure.Logging;
using WeR.Infrastructure.Logging.Entites;

using ServiceBroker.Infrastructure.Interfaces;
using ServiceBroker.Infrastructure.Interfaces.Payloads;
using ServiceBroker.Infrastructure.Interfaces.Consumer;
using ServiceBroker.Infrastructure.Dto;
using ServiceBroker.Infrastructure.Enums;

using LORRITOR.Bumblebee.Events;

namespace BL.PanelDetections.ParsingMessageConsumer
{
    /// <summary>
    /// Each payload interface gets its own `HandleMessage` overload. The compiler picks the
    /// overload from the static type that a converter returns, so each dispatcher case reaches
    /// exactly one typed handler.
    /// </summary>
    public class ParserMessageConsumer : 
        IServiceBrokerMessageConsumerBlMessageHandler<IActivitiesByteServerMessagePayload>,
        IServiceBrokerMessageConsumerBlMessageHandler<IAlertByteServerMessagePayload>, 
        IServiceBrokerMessageConsumerBlMessageHandler<IActivitiesServerMessagePayload>,
        IServiceBrokerMessageConsumerBlMessageHandler<IServerEventServerMessagePayload>,
        IServiceBrokerMessageConsumerBlMessageHandler<IPanelInformationRecordsByteServerMessagePayload>,
        IServiceBrokerMessageConsumerBlMessageHandler<IKafkaMessageServerMessagePayload>,
        IServiceBrokerMessageConsumerBlMessageHandler<IPersMessageServerMessagePayload>,
        IServiceBrokerMessageConsumerBlMessageHandler<IUsmProtocolByteServerMessagePayload>
    {
        /// <summary>
        /// The field is public static and not readonly, so any code can reassign it, and the change
        /// applies to every instance.
        /// </summary>
        public static string RegistrationName = "ADLParser";

        private readonly IPanelInformationRecordsHandler _panelInformationRecordsHandler;
        private readonly IServerEventHandler _serverEventHandler;
        private readonly IExternalSystemEventHandler _kafkaEventHandler;
        private readonly IEventMessageParserUsm _messageParserUsm;
        
        /// <summary>
        /// Created once per consumer and shared by the activities, activity-bytes and alert
        /// handlers. `Dispose` disposes it and sets it to null.
        /// </summary>
        private Parser _parser = new Parser();

        /// <summary>
        /// Only stores the dependencies, with no null checks. A null dependency surfaces only when
        /// its handler runs; that handler catches, logs and returns null.
        /// </summary>
        public ParserMessageConsumer(IPanelInformationRecordsHandler panelInformationRecordsHandler,
            IServerEventHandler serverEventHandler,
            IExternalSystemEventHandler kafkaEventHandler,
            IEventMessageParserUsm messageParserUsm)
        {
            _panelInformationRecordsHandler = panelInformationRecordsHandler;
            _serverEventHandler = serverEventHandler;
            _kafkaEventHandler = kafkaEventHandler;
            _messageParserUsm = messageParserUsm;
        }

        #region IServiceBrokerMessageConsumer Implementation

        /// <summary>
        /// Converts the untyped payload with the converter for the header's type, then forwards it.
        /// For example, `ServerMessageTypes.Alert` uses the alert converter, which leads to
        /// `Parse(data, true)`. The typed handler's result is returned unchanged, so a failed typed
        /// handler yields null here, not `Nack`.
        /// </summary>
        public MessageConsumerResponse HandleMessage(IServerMessagePayload message)
        {
            try
            {
                // Types without a case fall out of the switch and get `Nack`, as do exceptions
                // thrown while converting or reading the header.
                switch (message.Header.MessageType)
                {
                    case ServerMessageTypes.ActivitiesBytes:
                        return HandleMessage(_messagePayloadConverterActivitiesBytes.GetMessage(message));
                    case ServerMessageTypes.Alert:
                        return HandleMessage(_messagePayloadConverterAlert.GetMessage(message));
                    case ServerMessageTypes.Activities:
                        return HandleMessage(_messagePayloadConverterActivities.GetMessage(message));
                    case ServerMessageTypes.PanelInformationRecordsBytes:
                        return HandleMessage(_messagePayloadConverterPanelInformationRecords.GetMessage(message));
                    case ServerMessageTypes.ServerEvent:
                        return HandleMessage(_messagePayloadConverterServerEvents.GetMessage(message));
                    case ServerMessageTypes.KafkaMessage:
                        return HandleMessage(_messagePayloadConverterKafkaMessages.GetMessage(message));
                    case ServerMessageTypes.PersMessage:
                        return HandleMessage(_messagePayloadConverterPersMessages.GetMessage(message));
                    case ServerMessageTypes.UsmProtocol:
                        return HandleMessage(_messageConverterUsm.GetMessage(message));
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
            }
            
            return new MessageConsumerResponse { ResponseType = MessageConsumerResponseTypes.Nack };
        }

        #endregion

        #region IServiceBrokerMessageConsumerBlMessageHandler Implementation

        /// <summary>
        /// Hands the whole payload to the parser's save routine. Success gives `Ok`; any exception
        /// is logged and the method returns null.
        /// </summary>
        public MessageConsumerResponse HandleMessage(IActivitiesServerMessagePayload message)
        {
            try
            {
                _parser.ParserSaveActivitiesData(message);
                return MessageConsumerResponse.CreateOk();
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
            }

            // Null, rather than a `Nack` response, is what the caller receives when saving fails.
            return null;
        }

        /// <summary>
        /// A second call finds `_parser` null and does nothing. If the parser's `Dispose` throws,
        /// the exception is only logged. The null assignment is skipped in that case, so `_parser`
        /// still holds the instance.
        /// </summary>
        public void Dispose()
        {
            try
            {
                if (_parser != null)
                {
                    _parser.Dispose();
                    _parser = null;
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
            }
        }

        #endregion

        #region Message Handler

        public MessageConsumerResponse HandleMessage(IActivitiesByteServerMessagePayload message)
        {
            try
            {
                // The second argument is false here and true in the alert handler; that flag is
                // the only difference between the two byte handlers.
                _parser.Parse(message.Data, false);
                return MessageConsumerResponse.CreateOk();
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
            }

            return null;
        }

        public MessageConsumerResponse HandleMessage(IAlertByteServerMessagePayload message)
        {
            try
            {
                _parser.Parse(message.Data, true);
                return MessageConsumerResponse.CreateOk();
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
            }

            return null;
        }

        public MessageConsumerResponse HandleMessage(IUsmProtocolByteServerMessagePayload message)
        {
            try
            {
                // Deserializes the bytes into an `EventsMessage` and keeps only its header's
                // `OriginalMessage` string, so the USM parser receives text rather than raw bytes.
                var strMessage = EventsMessage.Deserialize(message.Data).Header.OriginalMessage;
                _messageParserUsm.HandleUsm(strMessage);
                return MessageConsumerResponse.CreateOk();
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
            }

            return null;
        }

        public MessageConsumerResponse HandleMessage(IServerEventServerMessagePayload message)
        {
            try
            {
                // Passes both the event object and its serialized form to the server event
                // handler.
                _serverEventHandler.HandleNewEvent(message.ServerEvent, message.SerialzedServerEvent);

                return MessageConsumerResponse.CreateOk();
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
            }

            return null;
        }

        /// <summary>
        /// Unlike the other typed handlers, a failure inside the records handler yields `Nack`, not
        /// null. Only failures outside the inner try fall to the outer catch and return null.
        /// </summary>
        public MessageConsumerResponse HandleMessage(IPanelInformationRecordsByteServerMessagePayload message)
        {
            try
            {
                MessageConsumerResponse response = MessageConsumerResponse.CreateOk();

                // Wraps the raw bytes in the object type that the records handler accepts.
                PanelInformationRecordsRawDataByte panelInformationRecordsRawData = new PanelInformationRecordsRawDataByte()
                {
                    Data = message.Data
                };

                try
                {
                    _panelInformationRecordsHandler.HandleMessage(panelInformationRecordsRawData);
                }
                catch (Exception ex)
                {
                    _logger.Error(ex);
                    // Replaces the `Ok` created earlier, so the caller sees `Nack` after the error
                    // is logged.
                    response = MessageConsumerResponse.Nack();
                }

                return response;
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
            }

            return null;
        }

        /// <summary>
        /// The method catches every exception itself and returns null, in addition to carrying the
        /// `Exceptionable` attribute.
        /// </summary>
        [Exceptionable]
        public MessageConsumerResponse HandleMessage(IKafkaMessageServerMessagePayload message)
        {
            try
            {
                // Kafka messages and peripheral messages reach the same external system handler.
                // Only the payload type value distinguishes them: central events here, peripheral
                // events in the next handler.
                _kafkaEventHandler.HandleNewEvent(message.OriginalMessage, ExternalSystemPayloadTypesEnum.WeRCentralEvents);

                return MessageConsumerResponse.CreateOk();
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
            }

            return null;
        }

        [Exceptionable]
        public MessageConsumerResponse HandleMessage(IPersMessageServerMessagePayload message)
        {
            try
            {
                _kafkaEventHandler.HandleNewEvent(message.OriginalMessage, ExternalSystemPayloadTypesEnum.WeRPeripheralEvents);

                return MessageConsumerResponse.CreateOk();
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
            }

            return null;
        }

        #endregion

        #region Payoad message converter
        /// <summary>
        /// The logger and the converters are field initializers, so they exist before the
        /// constructor body runs and are ready for `HandleMessage` as soon as the object is built.
        /// </summary>
        protected readonly Logger _logger = new Logger(typeof( ParserMessageConsumer), WeRLogicalUnit.BL);
        /// <summary>
        /// Each converter is bound to one payload interface and is used by exactly one case of the
        /// dispatcher's switch.
        /// </summary>
        private readonly ServiceBrokerMessageConverter<IActivitiesByteServerMessagePayload> _messagePayloadConverterActivitiesBytes = new ServiceBrokerMessageConverter<IActivitiesByteServerMessagePayload>();
        private readonly ServiceBrokerMessageConverter<IAlertByteServerMessagePayload> _messagePayloadConverterAlert = new ServiceBrokerMessageConverter<IAlertByteServerMessagePayload>();
        private readonly ServiceBrokerMessageConverter<IActivitiesServerMessagePayload> _messagePayloadConverterActivities = new ServiceBrokerMessageConverter<IActivitiesServerMessagePayload>();
        private readonly ServiceBrokerMessageConverter<IPanelInformationRecordsByteServerMessagePayload> _messagePayloadConverterPanelInformationRecords = new ServiceBrokerMessageConverter<IPanelInformationRecordsByteServerMessagePayload>();
        private readonly ServiceBrokerMessageConverter<IServerEventServerMessagePayload> _messagePayloadConverterServerEvents = new ServiceBrokerMessageConverter<IServerEventServerMessagePayload>();
        private readonly ServiceBrokerMessageConverter<IKafkaMessageServerMessagePayload> _messagePayloadConverterKafkaMessages = new ServiceBrokerMessageConverter<IKafkaMessageServerMessagePayload>();
        private readonly ServiceBrokerMessageConverter<IPersMessageServerMessagePayload> _messagePayloadConverterPersMessages = new ServiceBrokerMessageConverter<IPersMessageServerMessagePayload>();
        private readonly ServiceBrokerMessageConverter<IUsmProtocolByteServerMessagePayload> _messageConverterUsm = new ServiceBrokerMessageConverter<IUsmProtocolByteServerMessagePayload>();
        #endregion
    }
}
