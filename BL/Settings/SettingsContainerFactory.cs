/*
 * Registers general settings with the IoC container: phone number registration with its validator,
 * results and attempt data; temporary tokens; vendors, account statuses, default service package
 * and emergency call settings with their add-or-update validators; and the settings handler and
 * notification preferences. It then registers date/time, time zone, users, alert preference
 * defaults, settings data, payload publishing and day story report data access.
 */
using BL.Settings.NotificationPreferences;
using BL.Settings.TempToken;
using BL.Settings.TimeZone;
using BL.Settings.Vendor;
using LORRITOR.Zeus.Core.Model.Ioc;
using WeR.DataAccess;
using WeR.Infrastructure.Entites.ServicePackges;
using WeR.Infrastructure.Entites.Vendors;
using WeR.Infrastructure.Interfaces.Credentials.ExternalParty.PhoneRegistration;
using WeR.Infrastructure.Interfaces.Helpers;
using WeR.Infrastructure.Interfaces.Reports.ADLProDayStory;
using WeR.Infrastructure.Interfaces.Settings;
using WeR.Infrastructure.Interfaces.Settings.NotificationPreferences;
using WeR.Infrastructure.Interfaces.TempToken;
using WeR.Infrastructure.Interfaces.TimeZone;
using WeR.Infrastructure.Interfaces.Users;
using WeR.Infrastructure.Interfaces.Vendors;
using WeR.Infrastructure.PayloadPublisher;
using WeR.Infrastructure.ServicePackages;
using WeR.Infrastructure.Settings;

namespace BL.Settings
{
    /// <summary>
    /// Phone registration, vendors and the settings lookups, with the data access they run on.
    /// Everything is transient: tokens, vendors and their parts are filled in after they are resolved.
    /// </summary>
    public class SettingsContainerFactory : IContainerFactory
    {
        public void Register(IIocManager iocManager)
        {
            // Phone registration types, along with the temp token handler and the numeric PIN code
            // token type.
            iocManager.RegisterType<IPhoneNumberRegistrationHandler, PhoneNumberRegistrationHandler>();
            iocManager.RegisterType<IPhoneRegistrationValidator, PhoneRegistrationValidator>();
            iocManager.RegisterType<IPhoneNumberRegistrationWithCodeResult, PhoneNumberRegistrationWithCodeResult>();
            iocManager.RegisterType<IPhoneNumberRegistrationAttemptData, PhoneNumberRegistrationAttemptData>();
            iocManager.RegisterType<ITempTokenHandler, TempTokenHandler>();
            iocManager.RegisterType<INumericPinCodeTempToken, NumericPinCodeTempToken>();

            iocManager.RegisterType<IVendorsHandler, VendorsHandler>();
            iocManager.RegisterType<IVendorsDefaultHandler, VendorsDefaultHandler>();
            // Fully qualified because, inside namespace BL.Settings, the simple name Vendor binds
            // to the child namespace BL.Settings.Vendor before any using directive is consulted.
            iocManager.RegisterType<IVendor, WeR.Infrastructure.Entites.Vendors.Vendor>();
            iocManager.RegisterType<IAccountStatus, AccountStatus>();
            iocManager.RegisterType<IServicePackageDefaultSettings, ServicePackageDefaultSettings>();
            iocManager.RegisterType<IDefaultEmergencyCallSettings, DefaultEmergencyCallSettings>();
            // Vendor.ValidateBeforeSave runs the validators through ResolveAll, which finds named
            // registrations only.
            iocManager.RegisterType<IVendorAddOrUpdateValidatior, VendorAddOrUpdateValidatiorExternalId>(nameof(VendorAddOrUpdateValidatiorExternalId));
            // Account statuses have two validators under one interface, one on key id and one on
            // display name, each named by its class through nameof.
            iocManager.RegisterType<IAccountStatusesAddOrUpdateValidatior, AccountStatusesAddOrUpdateValidatiorKeyId>(nameof(AccountStatusesAddOrUpdateValidatiorKeyId));
            iocManager.RegisterType<IAccountStatusesAddOrUpdateValidatior, AccountStatusesAddOrUpdateValidatiorDisplayName>(nameof(AccountStatusesAddOrUpdateValidatiorDisplayName));

            iocManager.RegisterType<ISettingsHandler, SettingsHandler>();
            // NotificationPreferences alone would name the namespace
            // BL.Settings.NotificationPreferences, so the class is reached through that namespace.
            iocManager.RegisterType<INotificationPreferences, NotificationPreferences.NotificationPreferences>();
            iocManager.RegisterType<INotificationPreference, NotificationPreference>();

            // Data access and services that the handlers above take: date/time, phone
            // registration, external party credentials, users, alert preference defaults, time
            // zone and settings data.
            iocManager.RegisterType<IDateTimeProvider, DateTimeProvider>();
            iocManager.RegisterType<IDateTimeProviderDataAccess, DateTimeProviderDataAccess>();
            iocManager.RegisterType<IPhoneNumberRegistrationDataAccess, PhoneNumberRegistrationDataAccess>();
            iocManager.RegisterType<IExternalPartyCredentialsHandlerPhoneRegistration, ExternalPartyCredentialsHandlerPhoneRegistration>();
            iocManager.RegisterType<IExternalPartyCredentialsHandlerPhoneRegistrationTemp, ExternalPartyCredentialsHandlerPhoneRegistrationTemp>();
            iocManager.RegisterType<IUsersHandler, UsersHandler>();
            iocManager.RegisterType<IAlertPreferencesDefaultsDal, AlertPreferencesDefaultsDal>();
            iocManager.RegisterType<ITimeZoneServiceDataAccess, TimeZoneServiceDataAccess>();
            iocManager.RegisterType<ISettingsDataManager, SettingsDataManager>();

            // Time zone events, payload publishing and the ADL pro day story report data access.
            iocManager.RegisterType<ITimeZoneEventHandler, TimeZoneEventHandler>();
            iocManager.RegisterType<IPayloadPublisher, PayloadPublisher.PayloadPublisher>();
            iocManager.RegisterType<IAdlProDayStoryReportDataAccess, AdlProDayStoryReportDataAccess>();
        }
    }
}
