namespace WeR.Infrastructure.Configuration.Email
{
    /// <summary>
    /// Sends e-mail through the SMTP server that Init loads the settings of.
    /// </summary>
    public interface IEmailSender
    {
        void Init(EmailServiceConfigurationLoadingParametersEmailTransmitter loadingParameters);

        /// <summary>
        /// A failed send is reported in the response, not thrown.
        /// </summary>
        EmailSenderResponse SendWithResponse(string subject, string body, EmailRecipientsDto recipients, string displayName);
    }
}
