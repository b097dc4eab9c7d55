/*
 * Decides whether a subscriber message is still young enough to send by comparing the server UTC
 * time in its JSON data with the current UTC time. The age limit comes from a per-subscriber
 * system parameter that is loaded when SubscriberId is set, so SubscriberId must be assigned
 * before AllowSend is used; if it never is, the limit stays zero.
 */
using LORRITOR.EventUploader.Common.Interfaces;
using LORRITOR.EventUploader.Formatters.Common.Model.Utility;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Concurrent;
using WeR.Infrastructure.Interfaces.Helpers;
using WeR.Infrastructure.SystemParameters;

namespace LORRITOR.EventUploader.Filters.AgeFilter
{
    public class AgeFilter : IFilter
    {
        private int _subscriberId;
        private int _ageInMinutes;
        private ISystemParametersManager _systemParametersManager;
        private readonly IDateTimeProvider _dateTimeProvider;

        /// <summary>
        /// Implementing the filter, checks if the age of the message is 
        /// valid based on AgeInMinutesFilter per subscriber.
        /// </summary>
        public AgeFilter(ISystemParametersManager systemParametersManager, IDateTimeProvider dateTimeProvider)
        {
            _systemParametersManager = systemParametersManager;
            _dateTimeProvider = dateTimeProvider;
        }

        public int SubscriberId 
        {
            get { return _subscriberId; }
            set
            {
                _subscriberId = value;
                // Reloads the limit whenever the subscriber changes, keyed by the subscriber id as
                // text.
                _systemParametersManager.GetSystemParameterValueBySpecificCallerIdentifierOrDefault(_subscriberId.ToString(), "EUP_AgeFilter", "AgeInMinutesFilter", ref _ageInMinutes);
            }
        }
        
        public bool AllowSend(ServiceBroker.Infrastructure.Interfaces.Payloads.IEupSubscriberManagerInternalServerMessagePayload message, ConcurrentDictionary<string, object> state)
        {
            var myData = JObject.Parse(message.Data);
            DateTime a = JsonHelper.ExtractServerUTCTime(myData);
            DateTime b = _dateTimeProvider.Get(DateTimeProviderTypeEnum.UtcNow).Value;

            // With a stamp of 10:00 and a limit of 30, sending is allowed until just before 10:30;
            // at exactly 10:30 it is refused because the comparison is strict.
            if (a.AddMinutes(_ageInMinutes) > b)
            {
                return true;
            }

            return false;
        }
    }
}
