/*
 * Holds the defaults a service package supplies, from emergency call settings and notification
 * options to policy ids and timing values; the periodic test period is the only number that may be
 * null, and the emergency call settings are held through their interface.
 */
using WeR.Infrastructure.ServicePackages;

namespace WeR.Infrastructure.Entites.ServicePackges
{
    public class ServicePackageDefaultSettings : IServicePackageDefaultSettings
    {
        public IDefaultEmergencyCallSettings DefaultEmergencyCallSettings { get; set; }

        public bool NotificationAddLocationDetails { get; set; }

        public bool NotificationAddApplicationLink { get; set; }

        public string UserPolicyId { get; set; }

        public int ActivityReportIntervalDefault { get; set; }

        public int? PeriodicTestPeriodDefault { get; set; }

        public string RulesPolicyId { get; set; }

        public int OfflineThreshold { get; set; }
    }
}
