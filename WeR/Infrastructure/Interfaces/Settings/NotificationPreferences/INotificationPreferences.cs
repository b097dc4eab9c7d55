/*
 * Holds a mutable list of notification preferences.
 */
using System.Collections.Generic;

namespace WeR.Infrastructure.Interfaces.Settings.NotificationPreferences
{
    public interface INotificationPreferences
    {
        List<INotificationPreference> Preferences { get; set; }
    }
}
