/*
 * Validates a close-events request by checking two things. First, the account number must resolve
 * to a panel. Second, the given user must be among the account's users with the required role. On
 * success it returns the panel id; otherwise it logs an error and throws a
 * CloseEventsValidationException carrying a response code. The two public overloads differ only in
 * which role and user id they pass to the shared check.
 */
using System.Linq;
using WeR.Infrastructure.Exceptions;
using WeR.Infrastructure.Interfaces.Api;
using WeR.Infrastructure.Interfaces.Alerts;
using WeR.Infrastructure.Interfaces.Panel;
using WeR.Infrastructure.Logging;
using WeR.Infrastructure.Logging.Entites;
using WeR.Infrastructure.Interfaces.Users;
using WeR.Infrastructure.AOP;
using System.Collections.Generic;
using WeR.Infrastructure.JsonEntities;

namespace BL.Settings.Adl.Alerts.CloseEvents
{
    public class AdlCloseEventsValidator : IAdlCloseEventsValidator
    {
        private readonly WeR.Infrastructure.Interfaces.Api.IADLUserDataAccess _adlUserDataAccess;
        private readonly IPanelsDataManagerAdl _panelsDataManagerAdl;
        private readonly Logger _logger = new Logger(typeof(AdlCloseEventsValidator), WeRLogicalUnit.Adl);

        public AdlCloseEventsValidator(

            IADLUserDataAccess adlUserDataAccess,
            IPanelsDataManagerAdl panelsDataManagerAdl)
        {
            _adlUserDataAccess = adlUserDataAccess;
            _panelsDataManagerAdl = panelsDataManagerAdl;
        }

        [FullMethodLoggingAspect]
        public int Validate(IAdministratorAdlUser adminUser, int accountNumber)
        {
            // The admin check searches only users holding the admin role on the account.
            return ValidateInternal(accountNumber, new() { AdlUserRolesEnum.AdminUser }, adminUser.UserId);
        }

        [FullMethodLoggingAspect]
        public int Validate(ICareGiverAdlUser careGiverUser, int accountNumber)
        {
            // The caregiver check searches only users holding the caregiver role on the account.
            return ValidateInternal(accountNumber, new() { AdlUserRolesEnum.CareGiver }, careGiverUser.UserId);
        }

        [FullMethodLoggingAspect]
        private int ValidateInternal(int accountNumber, List<AdlUserRolesEnum> rolesToGet, int userIdToFind)
        {
            // "D8" zero-pads the account number to eight digits, so 1234 becomes "00001234". The
            // same format is used for the user lookup below.
            var panelId = _panelsDataManagerAdl.GetPanelIdByAccountIdentifier(accountNumber.ToString("D8"));
            // The panel is checked before any user query, so an unknown account reports
            // PanelNotExist rather than NonExistingAccount.
            if (panelId == null)
            {
                _logger.ErrorWithoutException($"{nameof(AdlCloseEventsValidator)}.{nameof(ValidateInternal)}", $"ValidateInternal accountNumber: {accountNumber} , ResponseCode - PanelNotExist ");
                throw new CloseEventsValidationException { Response = ResponseCode.PanelNotExist };
            }

            var usersDetails =
                _adlUserDataAccess.GetUsersForAccount(accountNumber.ToString("D8"), limit: 0, rolesToGet);

            // Only users of the requested roles are fetched. A user who is on the account under a
            // different role is therefore rejected here.
            if (!usersDetails.Any(o=> o.UserId == userIdToFind))
            {
                _logger.ErrorWithoutException($"{nameof(AdlCloseEventsValidator)}.{nameof(ValidateInternal)}", $"ValidateInternal accountNumber: {accountNumber} , ResponseCode - NonExistingAccount  ");
                throw new CloseEventsValidationException { Response = ResponseCode.NonExistingAccount };
            }

            // Reaching this line means panelId is non-null, so reading Value cannot throw.
            return panelId.Value;
        }
    }
}
