// Stand-in for the affiliated service, which keeps affiliated accounts and their phone numbers
// (behind IAffiliatedHandler) and can't be had here: it logs each request, keeps it in Requests,
// and answers as a service that took it. It is compiled into Zeus (see Zeus.csproj), beside the
// interface it implements.
using System.Collections.Concurrent;
using WeR.Infrastructure.Communication.Affiliated;
using WeR.Infrastructure.Interfaces.ExternalParty.Communication.Affiliated;
using WeR.Infrastructure.Logging;
using WeR.Infrastructure.Logging.Entites;

namespace Stubs.Affiliated
{
    public class AffiliatedHandler : IAffiliatedHandler
    {
        private readonly Logger _logger = new Logger(typeof(AffiliatedHandler), WeRLogicalUnit.PanelDetectionBL);

        /// <summary> The requests, oldest first, e.g. "RemoveAccount 00123456". </summary>
        public ConcurrentQueue<string> Requests { get; } = new ConcurrentQueue<string>();

        public void UpdateMobilePhoneNumber(AffiliatedMobilePhoneNumberHandlerRequestParameters requestParameters)
        {
            Ask($"{nameof(UpdateMobilePhoneNumber)} {requestParameters.Account} {requestParameters.MobilePhoneNumber} {string.Join(",", requestParameters.OldMobilePhoneNumbersInLocalFormat ?? new List<string>())}");
        }

        public bool RemoveAccount(string account)
        {
            Ask($"{nameof(RemoveAccount)} {account}");
            return true;
        }

        private void Ask(string request)
        {
            _logger.Info(nameof(AffiliatedHandler), $"Affiliated service asked: {request}");
            Requests.Enqueue(request);
        }
    }
}
