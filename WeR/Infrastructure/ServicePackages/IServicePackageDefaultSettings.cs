/*
 * Holds the defaults a new package starts with, covering emergency calls, notification content,
 * policies, report intervals and the offline threshold.
 */
namespace WeR.Infrastructure.ServicePackages
{
    /// <summary>
    /// The settings a new service package starts with.
    /// </summary>
    public interface IServicePackageDefaultSettings
    {
        IDefaultEmergencyCallSettings DefaultEmergencyCallSettings { get; set; }

        bool NotificationAddLocationDetails { get; set; }

        bool NotificationAddApplicationLink { get; set; }

        string UserPolicyId { get; set; }

        int ActivityReportIntervalDefault { get; set; }

        /// <summary>
        /// Because this is nullable, a package can start with no periodic test period at all.
        /// </summary>
        int? PeriodicTestPeriodDefault { get; set; }

        string RulesPolicyId { get; set; }

        int OfflineThreshold { get; set; }
    }
}
