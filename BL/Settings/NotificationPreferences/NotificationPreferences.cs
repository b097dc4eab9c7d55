using System.Collections.Generic;
using WeR.Infrastructure.Enums;
using WeR.Infrastructure.Interfaces.Settings.NotificationPreferences;

namespace BL.Settings.NotificationPreferences
{
    /// <summary>
    /// Holds the notification preferences; a new instance starts with an empty list.
    /// </summary>
    public class NotificationPreferences : INotificationPreferences
    {
        /// <summary>
        /// Private list of notification preferences
        /// </summary>
        private List<INotificationPreference> _preferences;

        /// <summary>
        /// Public list of notification preferences
        /// </summary>
        public List<INotificationPreference> Preferences
        {
            get
            {
                return _preferences;
            }
            // The setter does not check for null, so assigning null leaves Preferences null.
            set
            {
                _preferences = value;
            }
        }

        /// <summary>
        /// Default ctor
        /// </summary>
        public NotificationPreferences()
        {
            // Starting with an empty list lets callers add items without a null check.
            Preferences = new List<INotificationPreference>();
        }
    }
}
