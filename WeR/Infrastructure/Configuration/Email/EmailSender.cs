/*
 * Sends one e-mail per call over SMTP. Init reads the host, port and sender address for the given
 * subscriber under the caller name EmailSender. SendWithResponse builds a message from those
 * values and reports success, or the exception message, instead of throwing. Init has to run
 * first, because the send uses whatever the fields hold.
 */
using System;
using System.Net.Mail;
using WeR.Infrastructure.SystemParameters;

namespace WeR.Infrastructure.Configuration.Email
{
    /// <summary>
    /// Sends through System.Net.Mail. The SMTP server (system parameters Host, Port and From of the
    /// caller EmailSender) is the subscriber's own, else the default one.
    /// </summary>
    public class EmailSender : IEmailSender
    {
        private const string CallerName = "EmailSender";
        private readonly ISystemParametersManager _systemParametersManager;
        private string _host;
        /// <summary>
        /// Starts at 25 and is passed by ref to the lookup, so it keeps 25 if the lookup does not
        /// assign it.
        /// </summary>
        private int _port = 25;
        private string _from;

        public EmailSender(ISystemParametersManager systemParametersManager)
        {
            _systemParametersManager = systemParametersManager;
        }

        public void Init(EmailServiceConfigurationLoadingParametersEmailTransmitter loadingParameters)
        {
            _systemParametersManager.GetSystemParameterValueBySpecificCallerIdentifierOrDefault(loadingParameters.SubscriberId, CallerName, "Host", out _host);
            _systemParametersManager.GetSystemParameterValueBySpecificCallerIdentifierOrDefault(loadingParameters.SubscriberId, CallerName, "Port", ref _port);
            _systemParametersManager.GetSystemParameterValueBySpecificCallerIdentifierOrDefault(loadingParameters.SubscriberId, CallerName, "From", out _from);
        }

        public EmailSenderResponse SendWithResponse(string subject, string body, EmailRecipientsDto recipients, string displayName)
        {
            try
            {
                // If Init has not run, _from is null and MailAddress throws; the catch below turns
                // that into an Error response.
                using var message = new MailMessage { From = new MailAddress(_from, displayName), Subject = subject, Body = body };
                // An empty To list makes Send throw, which is also reported rather than thrown.
                recipients.To.ForEach(message.To.Add);
                using var client = new SmtpClient(_host, _port);
                client.Send(message);
                return new EmailSenderResponse { Success = true };
            }
            catch (Exception ex)
            {
                return new EmailSenderResponse { Error = ex.Message };
            }
        }
    }
}
