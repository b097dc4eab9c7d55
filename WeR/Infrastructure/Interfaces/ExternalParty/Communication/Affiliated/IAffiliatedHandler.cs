using WeR.Infrastructure.Communication.Affiliated;

namespace WeR.Infrastructure.Interfaces.ExternalParty.Communication.Affiliated
{
    /// <summary>
    /// The affiliated service that keeps affiliated accounts and their phone numbers.
    /// </summary>
    public interface IAffiliatedHandler
    {
        void UpdateMobilePhoneNumber(AffiliatedMobilePhoneNumberHandlerRequestParameters requestParameters);

        /// <returns>true when the service removed the account</returns>
        bool RemoveAccount(string account);
    }
}
