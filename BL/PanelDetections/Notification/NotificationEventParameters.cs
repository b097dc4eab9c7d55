/*
 * Supplies the notification postponing interval, in seconds, reading it from the system parameters
 * each time the property is read.
 */
using WeR.Infrastructure.Interfaces.Notification;
using WeR.Infrastructure.SystemParameters;

namespace BL.PanelDetections.Notification
{
    /// <summary>
    /// The postponing interval is the system parameter DefaultInterval of NotificationEventParameters,
    /// else a minute.
    /// </summary>
    public class NotificationEventParameters : INotificationEventParameters
    {
        private const int DefaultIntervalSeconds = 60;

        private readonly ISystemParametersManager _systemParametersManager;

        public NotificationEventParameters(ISystemParametersManager systemParametersManager)
        {
            _systemParametersManager = systemParametersManager;
        }

        /// <summary>
        /// The key is built from the property and class names, so renaming either one changes the
        /// parameter looked up; a stored value is used as is, with no range check, and
        /// NotificationEventHandler subtracts it as seconds from the current time.
        /// </summary>
        public int DefaultInterval =>
            _systemParametersManager.Get(new SystemParameterKey(nameof(DefaultInterval), nameof(NotificationEventParameters)), out int interval)
                ? interval
                : DefaultIntervalSeconds;
    }
}
