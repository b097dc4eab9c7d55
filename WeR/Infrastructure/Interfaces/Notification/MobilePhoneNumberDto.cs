namespace WeR.Infrastructure.Interfaces.Notification
{
    /// <summary>
    /// A mobile phone number, as the panels' paired phones hold it.
    /// </summary>
    public class MobilePhoneNumberDto
    {
        public string PhoneNumberInLocalFormat { get; set; }
    }
}
