using System.Collections.Generic;

namespace WeR.Infrastructure.Communication.Affiliated
{
    /// <summary>
    /// An account's new mobile phone number for the affiliated service, and the numbers it replaces.
    /// </summary>
    public class AffiliatedMobilePhoneNumberHandlerRequestParameters
    {
        public string MobilePhoneNumber { get; set; }
        public string Account { get; set; }
        public List<string> OldMobilePhoneNumbersInLocalFormat { get; set; }
    }
}
