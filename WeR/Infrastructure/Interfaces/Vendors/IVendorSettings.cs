namespace WeR.Infrastructure.Interfaces.Vendors
{
    public interface IVendorSettings
    {
        ITwilioSettings TwilioSettings { get; set; }

        string PasswordPolicy { get; set; }

        string ServerUrl { get; set; }

        string ResetPasswordLink { get; set; }

        string EulaLink { get; set; }

        string EulaVersion { get; set; }

        string EulaUpdateDate { get; set; }

        string ResetPasswordFullLink { get; }

        IPhoneRegistrationSettings PhoneRegistrationSettings { get; set; }

        IVendorSettingsNotificationsSettings NotificationsSettings { get; set; }

        int DefualtLanguageId { get; set; }

        string MonitoringStationPendingStatus { get; set; }

        IAffiliatedSettings AffiliatedSettings { get; set; }

        INotificationMonitoringSettings NotificationMonitoringSettings { get; set; }

        int MaximumCommandTransmissionsPerPanelSession { get; set; }

        int MaximumPanelSessionsPerCommand { get; set; }

        string EulaFullLink { get; }

        int PanelTimeZoneChangeInterval { get; set; }
    }
}
