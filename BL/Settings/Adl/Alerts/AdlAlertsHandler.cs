/*
 * Closes alert events for an account on behalf of an administrator or caregiver, and passes
 * notification reads and status updates through to the alerts data layer. Each public CloseEvents
 * overload first has the validator check the user against the account. That check yields a panel
 * id, which the shared private overload turns into time-zone info and sends to the data layer with
 * the user id as the closing name. The result comes back as a JSON string of validation results,
 * or null when there are none.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using WeR.Infrastructure.Interfaces.Alerts;
using WeR.Infrastructure.Interfaces.Users;
using WeR.Infrastructure.Interfaces.TimeZone;
using WeR.Infrastructure.Entites.Alerts;
using WeR.Infrastructure.Attributes;

namespace BL.Settings.Adl.Alerts
{
	[ServiceClass]
	public class AdlAlertsHandler : IAdlAlertsHandler
	{
		/// <summary>
		/// Sent as the override requester name only when an administrator asks for it; otherwise an
		/// empty string is sent.
		/// </summary>
		private const string ClosingUserNameoverride = "S_CALL_CENTER";

		private readonly IAdlCloseEventsValidator _closeEventsValidator;
		private readonly IAlertsDal _alertsDal;
		private readonly ITimeZoneEventHandler _timeZoneEventHandler;

		public AdlAlertsHandler(IAdlCloseEventsValidator closeEventsValidator, IAlertsDal alertsDal, ITimeZoneEventHandler timeZoneEventHandler)
		{
			_closeEventsValidator = closeEventsValidator;
			_alertsDal = alertsDal;
			_timeZoneEventHandler = timeZoneEventHandler;
		}


		#region Public

		public string CloseEvents(IAdministratorAdlUser adminUser, int accountNumber, CloseEventsFilterParametersDto parametersDto, bool overrideRequesterName)
		{
			string jsonStr;

			try
			{
				// Validation runs before any close; the panel id it returns picks the time zone
				// used for the close.
				var panelId = _closeEventsValidator.Validate(adminUser, accountNumber);

				// With true, the data layer gets this constant; with false, it gets an empty
				// string, the same value the caregiver overload always sends.
				var newClosingName = overrideRequesterName ? ClosingUserNameoverride : string.Empty;

				jsonStr = CloseEvents(accountNumber, panelId, parametersDto, GetClosingNameFromUser(adminUser), newClosingName);
			}
			catch
			{
				throw;
			}

			return jsonStr;
		}

		public string CloseEvents(ICareGiverAdlUser careGiverUser, int accountNumber, CloseEventsFilterParametersDto parametersDto)
		{
			string jsonStr;

			try
			{
				var panelId = _closeEventsValidator.Validate(careGiverUser, accountNumber);

				jsonStr = CloseEvents(accountNumber, panelId, parametersDto, GetClosingNameFromUser(careGiverUser), string.Empty);
			}
			catch
			{
				throw;
			}

			return jsonStr;
		}

		#endregion

		#region Private

		private string CloseEvents(int accountNumber, int panelId, CloseEventsFilterParametersDto parametersDto, string closingUserName, string overrideRequesterName)
		{
			string jsonStr;

			try
			{
				var timeInfo = _timeZoneEventHandler.HandleEventTimeZone(panelId);
				var results = _alertsDal.CloseEvents(accountNumber, parametersDto, closingUserName, overrideRequesterName, timeInfo);

				// A null result and a result with no validation results both become null, so
				// callers cannot tell them apart from the return value.
				if (results != null && results.HasValidationResults)
				{
					jsonStr = results.ValidationResultsToJsonString();
				}
				else
				{
					jsonStr = null;
				}
			}
			catch
			{
				throw;
			}

			return jsonStr;
		}

		private string GetClosingNameFromUser(IBaseAdlUser user)
		{
			string reqesterName;

			try
			{
				// The closing name is the numeric user id as text, so user id 42 becomes "42".
				reqesterName = user.UserId.ToString();
			}
			catch
			{
				throw;
			}

			return reqesterName;
		}

		#endregion

		#region Notifications

		public void SetNotificationsStatus(int userId, List<UserNotificationStatus> notifications)
		{
			try
			{
				_alertsDal.SetNotificationsStatus(userId, notifications);
			}
			catch
			{
				throw;
			}
		}

		/// <summary>
		/// Both cutoffs are nullable and passed on unchanged; the data layer decides how a null
		/// cutoff is treated.
		/// </summary>
		public void SetAllNotificationsStatus(int userId, DateTime? timestampOlderThan, int? notificationIdOlderThan, WeR.Infrastructure.Enums.UserNotificationStatusTypes status)
		{
			try
			{
				_alertsDal.SetAllNotificationsStatus(userId, timestampOlderThan, notificationIdOlderThan, status);
			}
			catch
			{
				throw;
			}
		}

		public List<IUserNotification> GetNotifications(int userId, List<string> notificationGroupsFilter = null, IItemsFilter itemsFilter = null)
		{
			List<IUserNotification> notifications;

			try
			{
				notifications = _alertsDal.GetNotifications(userId, notificationGroupsFilter, itemsFilter);
			}
			catch
			{
				throw;
			}

			return notifications;
		}

		#endregion
	}
}
