/*
 * Handles push configuration file generation messages. It converts the service broker payload to
 * its typed form, has the configuration file handler build the account's file and then send FTP
 * commands for it, and answers Ok or Nack by the result.
 */
using ServiceBroker.Infrastructure.Dto;
using ServiceBroker.Infrastructure.Interfaces;
using ServiceBroker.Infrastructure.Interfaces.Consumer;
using ServiceBroker.Infrastructure.Interfaces.Payloads;
using WeR.Infrastructure.Enums.AdlEventModel;
using WeR.Infrastructure.Interfaces.ConfigurationFileCreation;

namespace BL.Settings.Adl.ConfigFileGeneration
{
    /// <summary>
    /// Consumes what saving an account's rules publishes: builds the account's configuration file,
    /// puts it on the FTP server and tells the panel to fetch it. A failure is retried.
    /// </summary>
    public class PushConfigFileGenerationConsumer : IServiceBrokerMessageConsumerBlMessageHandler<IPushConfigFileGenerationServerMessagePayload>
    {
        /// <summary>
        /// ConfigFileGenerationContainerFactory registers this consumer under this name.
        /// </summary>
        public static string RegistrationName = "PushConfigFileGenerationService";

        private readonly IAdlConfigFileHandler _configFileHandler;

        private readonly ServiceBrokerMessageConverter<IPushConfigFileGenerationServerMessagePayload> _messagePayloadConverter =
            new ServiceBrokerMessageConverter<IPushConfigFileGenerationServerMessagePayload>();

        public PushConfigFileGenerationConsumer(IAdlConfigFileHandler configFileHandler)
        {
            _configFileHandler = configFileHandler;
        }

        public MessageConsumerResponse HandleMessage(IServerMessagePayload message)
        {
            return HandleMessage(_messagePayloadConverter.GetMessage(message));
        }

        public MessageConsumerResponse HandleMessage(IPushConfigFileGenerationServerMessagePayload message)
        {
            // InitConfigFile must run first, because its returned file name is what
            // SendFtpCommands is given, along with 0 and FileDownloadTypes.InitFile.
            var fileName = _configFileHandler.InitConfigFile(message.AccountIdentifier);
            // True from SendFtpCommands gives Ok; false gives Nack.
            return _configFileHandler.SendFtpCommands(message.AccountIdentifier, fileName, 0, FileDownloadTypes.InitFile)
                ? MessageConsumerResponse.CreateOk()
                : MessageConsumerResponse.Nack();
        }

        /// <summary>
        /// Nothing to release here: the file handler is injected, not owned.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
