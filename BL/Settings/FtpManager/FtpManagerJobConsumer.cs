/*
 * Consumes service broker messages for FTP batch-file jobs. The untyped overload accepts only the
 * FTP manager message type and converts it to a typed payload. The typed overload then makes one
 * upload, status-update or delete call on the injected batch file handler, using the payload's
 * batch id.
 */
using System;
using ServiceBroker.Infrastructure.Dto;
using ServiceBroker.Infrastructure.Enums;
using ServiceBroker.Infrastructure.Interfaces;
using ServiceBroker.Infrastructure.Interfaces.Consumer;
using ServiceBroker.Infrastructure.Interfaces.Payloads;
using WeR.Infrastructure.Interfaces.Panel;
using WeR.Infrastructure.Logging;
using WeR.Infrastructure.Logging.Entites;

namespace BL.Settings.FtpManager
{
    public class FtpManagerJobConsumer : IServiceBrokerMessageConsumerBlMessageHandler<IFtpManagerJobServerMessagePayload>, IDisposable
    {
        public static string RegistrationName = "FtpManager";
        private readonly IPanelBatchFileHandler _panelBatchFileHandler;

        private readonly ServiceBrokerMessageConverter<IFtpManagerJobServerMessagePayload>
            _messagePayloadConverter =
                new ServiceBrokerMessageConverter<IFtpManagerJobServerMessagePayload>();

        private readonly Logger _logger = new Logger(typeof(FtpManagerJobConsumer), WeRLogicalUnit.BL_Managers);

        public FtpManagerJobConsumer(IPanelBatchFileHandler panelBatchFileHandler)
        {
            _panelBatchFileHandler = panelBatchFileHandler;
        }

        public MessageConsumerResponse HandleMessage(IServerMessagePayload message)
        {
            switch (message.Header.MessageType)
            {
                case ServerMessageTypes.MessageTypeFtpManagerService:
                    // Hands the converted payload to the typed handler below, whose response
                    // becomes this method's response.
                    return HandleMessage(_messagePayloadConverter.GetMessage(message));
                default:
                    // Any other message type is not processed here and is answered with a
                    // dead-letter response.
                    return new MessageConsumerResponse { ResponseType = MessageConsumerResponseTypes.ToDeadLetter };
            }
        }


        public MessageConsumerResponse HandleMessage(IFtpManagerJobServerMessagePayload message)
        {
            try
            {
                switch (message.JobType)
                {
                    case FtpManagerJobTypesEnum.UploadFile:
                        _panelBatchFileHandler.UploadFileToServer(message.BatchId);
                        break;
                    case FtpManagerJobTypesEnum.UpdateFileStatus:
                        _panelBatchFileHandler.UpdateFileStatus(message.BatchId);
                        break;

                    case FtpManagerJobTypesEnum.DeleteFile:
                        _panelBatchFileHandler.DeleteFileFromServer(message.BatchId);
                        break;
                    // An unrecognized job type is only logged as a warning; control then reaches
                    // the Ok response, so such a message is acknowledged rather than nacked.
                    default:
                        _logger.Warn("HandleMessage", $"Unknown GroupType: {message.JobType.ToString()}");
                        break;
                }
            }
            catch (Exception ex)
            {
                // Any exception from the batch file handler is logged with the job type and the
                // whole payload, then answered with Nack instead of Ok.
                _logger.Error(ex, "HandleMessage", message.JobType.ToString(), message);
                return MessageConsumerResponse.Nack();
            }

            return MessageConsumerResponse.CreateOk();
        }

        /// <summary>
        /// Holds nothing to release; the empty body only satisfies IDisposable.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
