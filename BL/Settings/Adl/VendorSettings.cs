namespace BL.Settings.Adl
{
    using WeR.Infrastructure.Interfaces.Vendors;
    using PostSharp.Patterns.Diagnostics;

    /// <summary>
    /// Holds one vendor's settings as plain get/set properties with no validation, so empty, null,
    /// negative or duplicate values are stored as given. Each property carries the Log aspect, so
    /// every read and write goes through PostSharp logging, including reads of the two derived
    /// links, which also read ServerUrl and the link property and so log those accesses too.
    /// </summary>
    public class VendorSettings : IVendorSettings
    {
        /// <summary>
        /// Name kept as spelled; it is only the private backing field of TwilioSettings.
        /// </summary>
        private ITwilioSettings _twilionSettings;
        private string _passwordPolicy;
        private string _serverUrl;
        private string _resetPasswordLink;
        private string _eulaLink;
        private string _eulaVersion;
        private string _eulaUpdateDate;
        /// <summary>
        /// Only caches the last composed reset-password link; reads never use it.
        /// </summary>
        private string _resetPasswordFullLink;
        private IPhoneRegistrationSettings _phoneRegistrationSettings;
        private IVendorSettingsNotificationsSettings _notificationsSettings;
        /// <summary>
        /// Name kept as spelled because the public property and the interface it implements use the
        /// same spelling; renaming one without the others breaks the contract.
        /// </summary>
        private int _DefualtLanguageId;
        private string _montoringStationPendingStatus;
        private IAffiliatedSettings _affiliatedSettings;
        private INotificationMonitoringSettings _notificationMonitoringSettings;
        private int _maximumCommandTransmissionsPerPanelSession;
        private int _maximumPanelSessionsPerCommand;
        /// <summary>
        /// Only caches the last composed EULA link; reads never use it.
        /// </summary>
        private string _eulaFullLink;
        private int _panelTimeZoneChangeInterval;

        public VendorSettings()
        {
            // Only the language id gets a default; every other setting starts as null or zero
            // until assigned, so callers reading numeric limits such as
            // MaximumPanelSessionsPerCommand before configuration get 0, not a sensible limit.
            this.DefualtLanguageId = 1; 
        }

        [Log]
        public ITwilioSettings TwilioSettings
        {
            get
            {
                return _twilionSettings;
            }

            set
            {
                _twilionSettings = value;
            }
        }

        /// <summary>
        /// Gets or sets the password policy.
        /// </summary>
        /// <value>
        /// The password policy.
        /// </value>
        [Log]
        public string PasswordPolicy
        {
            get
            {
                return _passwordPolicy;
            }

            set
            {
                _passwordPolicy = value;
            }
        }

        /// <summary>
        /// Gets or sets the server URL.
        /// </summary>
        /// <value>
        /// The server URL.
        /// </value>
        [Log]
        public string ServerUrl
        {
            get
            {
                return _serverUrl;
            }

            set
            {
                _serverUrl = value;
            }
        }

        /// <summary>
        /// Gets or sets the reset password link.
        /// </summary>
        /// <value>
        /// The reset password link.
        /// </value>
        [Log]
        public string ResetPasswordLink
        {
            get
            {
                return _resetPasswordLink;
            }

            set
            {
                _resetPasswordLink = value;
            }
        }

        /// <summary>
        /// Gets or sets the eula link.
        /// </summary>
        /// <value>
        /// The eula link.
        /// </value>
        [Log]
        public string EulaLink
        {
            get
            {
                return _eulaLink;
            }

            set
            {
                _eulaLink = value;
            }
        }

        /// <summary>
        /// Gets or sets the eula version.
        /// </summary>
        /// <value>
        /// The eula version.
        /// </value>
        [Log]
        public string EulaVersion
        {
            get
            {
                return _eulaVersion;
            }

            set
            {
                _eulaVersion = value;
            }
        }

        /// <summary>
        /// Gets or sets the eula update date.
        /// </summary>
        /// <value>
        /// The eula update date.
        /// </value>
        [Log]
        public string EulaUpdateDate
        {
            get
            {
                return _eulaUpdateDate;
            }

            set
            {
                _eulaUpdateDate = value;
            }
        }

        /// <summary>
        /// Gets the full reset password link.
        /// </summary>
        /// <value>
        /// The full reset password link.
        /// </value>
        [Log]
        public string ResetPasswordFullLink
        {
            get
            {
                _resetPasswordFullLink = string.Format("{0}{1}", this.ServerUrl, this.ResetPasswordLink);
                return _resetPasswordFullLink;
            }
        }

        /// <summary>
        /// Gets or sets the phone registration settings.
        /// </summary>
        /// <value>
        /// The phone registration settings.
        /// </value>
        [Log]
        public IPhoneRegistrationSettings PhoneRegistrationSettings
        {
            get
            {
                return _phoneRegistrationSettings;
            }

            set
            {
                _phoneRegistrationSettings = value;
            }
        }

        /// <summary>
        /// Gets or sets the notifications settings.
        /// </summary>
        /// <value>
        /// The notifications settings.
        /// </value>
        [Log]
        public IVendorSettingsNotificationsSettings NotificationsSettings
        {
            get
            {
                return _notificationsSettings;
            }

            set
            {
                _notificationsSettings = value;
            }
        }

        /// <summary>
        /// Gets or sets the defualt language identifier.
        /// </summary>
        /// <value>
        /// The defualt language identifier.
        /// </value>
        [Log]
        public int DefualtLanguageId
        {
            get
            {
                return _DefualtLanguageId;
            }
            set
            {
                _DefualtLanguageId = value;
            }
        }

        /// <summary>
        /// Gets the montoring station pending status.
        /// </summary>
        /// <value>
        /// The montoring station pending status.
        /// </value>
        [Log]
        public string MonitoringStationPendingStatus
        {
            get
            {
                return _montoringStationPendingStatus;
            }
            set
            {
                _montoringStationPendingStatus = value;
            }
        }

        /// <summary>
        /// Gets the affiliated settings.
        /// </summary>
        /// <value>
        /// The affiliated settings.
        /// </value>
        [Log]
        public IAffiliatedSettings AffiliatedSettings
        {
            get
            {
                return _affiliatedSettings;
            }
            set
            {
                _affiliatedSettings = value;
            }
        }

        /// <summary>
        /// Gets the notification monitoring settings.
        /// </summary>
        /// <value>
        /// The notification monitoring settings.
        /// </value>
        [Log]
        public INotificationMonitoringSettings NotificationMonitoringSettings
        {
            get
            {
                return _notificationMonitoringSettings;
            }
            set
            {
                _notificationMonitoringSettings = value;
            }
        }

        /// <summary>
        /// Gets the maximum command transmissions per panel session.
        /// </summary>
        /// <value>
        /// The maximum command transmissions per panel session.
        /// </value>
        [Log]
        public int MaximumCommandTransmissionsPerPanelSession
        {
            get
            {
                return _maximumCommandTransmissionsPerPanelSession;
            }
            set
            {
                _maximumCommandTransmissionsPerPanelSession = value;
            }
        }

        /// <summary>
        /// Gets the maximum panel sessions per command.
        /// </summary>
        /// <value>
        /// The maximum panel sessions per command.
        /// </value>
        [Log]
        public int MaximumPanelSessionsPerCommand
        {
            get
            {
                return _maximumPanelSessionsPerCommand;
            }
            set
            {
                _maximumPanelSessionsPerCommand = value;
            }
        }

        /// <summary>
        /// Gets the full eula link.
        /// </summary>
        /// <value>
        /// The full eula link.
        /// </value>
        [Log]
        public string EulaFullLink
        {
            get
            {
                // Same concatenation rule as ResetPasswordFullLink: no separator is inserted and a
                // null ServerUrl or EulaLink becomes an empty string, so the slash must come from
                // exactly one of the two stored values.
                _eulaFullLink = string.Format("{0}{1}", this.ServerUrl, this.EulaLink);
                return _eulaFullLink;
            }
        }

        /// <summary>
        /// Gets or sets the panel_ time_zone_change_interval.
        /// </summary>
        /// <value>
        /// The panel_ time_zone_change_interval.
        /// </value>
        [Log]
        public int PanelTimeZoneChangeInterval
        {
            get
            {
                return _panelTimeZoneChangeInterval;
            }

            set
            {
                _panelTimeZoneChangeInterval = value;
            }
        }
    }
}
