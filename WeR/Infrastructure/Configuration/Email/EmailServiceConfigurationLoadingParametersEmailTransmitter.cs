namespace WeR.Infrastructure.Configuration.Email
{
    /// <summary>
    /// Names the event uploader subscriber whose SMTP settings an e-mail sender loads.
    /// </summary>
    public class EmailServiceConfigurationLoadingParametersEmailTransmitter
    {
        public string SubscriberId { get; set; }
    }
}
