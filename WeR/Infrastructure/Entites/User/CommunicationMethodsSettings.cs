namespace WeR.Infrastructure.Entites.User
{
    /// <summary>
    /// How alerts and reports are sent to a user.
    /// </summary>
    public class CommunicationMethodsSettings
    {
        public bool sendAlertsByEmail { get; set; }

        public bool sendAlertsBySMS { get; set; }

        public bool sendReportsByEmail { get; set; }

        public bool sendReportsBySMS { get; set; }
    }
}
