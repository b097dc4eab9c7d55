/*
 * Registers the panel detection types with the IoC manager in a single Register call. Most
 * interfaces map to one implementation resolved by type. Existing-event updaters, the
 * delete-account updater, alert state handlers, event-handling notify extensions and the service
 * broker consumers are registered under names, so several implementations of one interface sit
 * side by side. Only the affiliated handler is given a singleton lifetime; every other line leaves
 * the lifetime to the container's default.
 */
using BL.PanelDetections.Alert;
using BL.PanelDetections.Alert.Ext;
using BL.PanelDetections.DataLost;
using BL.PanelDetections.HourlySteps;
using BL.PanelDetections.Notification;
using BL.PanelDetections.OutOfHome;
using BL.PanelDetections.PanelDataFile;
using BL.PanelDetections.ParsingMessageConsumer;
using BL.PanelDetections.ServerEvents;
using BL.Settings.Adl;
using BL.Settings.Adl.Alerts;
using LORRITOR.Zeus.Core.Model.Enums;
using LORRITOR.Zeus.Core.Model.Ioc;
using ServiceBroker.Infrastructure.Interfaces.Consumer;
using Stubs.Affiliated;
using WeR.DataAccess;
using WeR.Infrastructure.Entites.Device;
using WeR.Infrastructure.Entites.Panel;
using WeR.Infrastructure.Interfaces.Account;
using WeR.Infrastructure.Interfaces.AdlEventModel;
using WeR.Infrastructure.Interfaces.AdlEventModel.Extentions;
using WeR.Infrastructure.Interfaces.Alerts;
using WeR.Infrastructure.Interfaces.Device;
using WeR.Infrastructure.Interfaces.Notification;
using WeR.Infrastructure.Interfaces.ExternalParty.Communication.Affiliated;
using WeR.Infrastructure.Interfaces.KafkaEvents;
using WeR.Infrastructure.Interfaces.Notifies;
using WeR.Infrastructure.Interfaces.Panel;
using WeR.Infrastructure.Interfaces.PanelInformation;
using WeR.Infrastructure.Interfaces.Parsing;
using WeR.Infrastructure.Interfaces.ServerEvent;
using WeR.Infrastructure.Interfaces.Vendors;
using WeR.Infrastructure.ServicePackages;

namespace BL.PanelDetections
{
    /// <summary>
    /// The panel detections part's registrations. Handlers and extensions that are resolved as a
    /// set are registered under their class names, since the container hands out only named
    /// registrations from ResolveAll.
    /// </summary>
    public class PanelDetectionsContainerFactory : IContainerFactory
    {
        public void Register(IIocManager iocManager)
        {
            // Data holders such as the attribute collection, notification parameters and core
            // panel information are registered too, so code can create them through the container
            // by interface.
            iocManager.RegisterType<IAlertAttributeCollection, AlertAttributeCollection>();
            iocManager.RegisterType<INotificationParameter, NotificationParameter>();
            iocManager.RegisterType<IAlertAccountDetails, AlertAccountDetails>();
            iocManager.RegisterType<IAlertPanelDetails, AlertPanelDetails>();
            iocManager.RegisterType<ICorePanelInformation, CorePanelInformation>();
            iocManager.RegisterType<IExistingAlertAttributes, ExistingAlertAttributes>();
            iocManager.RegisterType<IEventMessageParserFactory, EventMessageParserFactory>();
            iocManager.RegisterType<IAlertHandler, AlertHandler>();
            iocManager.RegisterType<IExistingEventsHandler, ExistingEventsHandler>();
            iocManager.RegisterType<IAlertMsgEventUploaderFilter, AlertMsgEventUploaderFilter>();

            // Data access classes for the ADL panel, device and alert data; for example,
            // DeviceLabelManager and NotificationEventHandler take IPanelsDataManagerAdl and
            // IDevicesDataManagerAdl through their constructors.
            iocManager.RegisterType<IPanelsDataManagerAdl, PanelsDataManagerAdl>();
            iocManager.RegisterType<IDevicesDataManagerAdl, DevicesDataManagerAdl>();
            iocManager.RegisterType<IAlertHadlerDataManagerAdl, AlertHadlerDataManagerAdl>();
            iocManager.RegisterType<IAlertsDal, AlertsDal>();
            iocManager.RegisterType<IVendorsDal, VendorsDal>();
            iocManager.RegisterType<IServicePackageDataAccess, ServicePackageDataAccess>();
            iocManager.RegisterType<IAccountsDataAccess, AccountsDataAccess>();

            // AlertRtProcMessageConsumer runs every IExistingEventUpdater resolved from here when
            // an alert repeats a stored one, so a new updater takes effect by adding a named line
            // like this one.
            iocManager.RegisterType<IExistingEventUpdater, EventLocationUpdater>(nameof(EventLocationUpdater));
            // Named in the same way as the updater above, so further IDeleteAccountUpdater classes
            // can be registered alongside it.
            iocManager.RegisterType<IDeleteAccountUpdater, AffiliatedDeleteAccountUpdater>(nameof(AffiliatedDeleteAccountUpdater));

            // These form the set that AlertRtProcMessageConsumer filters by ShouldRun for an alert
            // with no stored match; each handler that reports a new event causes an event to be
            // opened.
            iocManager.RegisterType<IAlertStateHandler, WakeAndWellAlertStateHandler>(nameof(WakeAndWellAlertStateHandler));
            iocManager.RegisterType<IAlertStateHandler, ChangeLockStatusAlertStateHandler>(nameof(ChangeLockStatusAlertStateHandler));
            iocManager.RegisterType<IAlertStateHandler, PairedDeviceCommunicationOkEventStateHandler>(nameof(PairedDeviceCommunicationOkEventStateHandler));
            iocManager.RegisterType<IAlertStateHandler, PairedDeviceBatteryStatusEventStateHandler>(nameof(PairedDeviceBatteryStatusEventStateHandler));
            iocManager.RegisterType<IAlertStateHandler, MobileBLEStatusEventStateHandler>(nameof(MobileBLEStatusEventStateHandler));
            iocManager.RegisterType<IAlertStateHandler, MobileApplicationLocationServicesEventStateHandler>(nameof(MobileApplicationLocationServicesEventStateHandler));
            iocManager.RegisterType<IAlertStateHandler, PairedDeviceKeepAliveEventStateHandler>(nameof(PairedDeviceKeepAliveEventStateHandler));
            iocManager.RegisterType<IAlertStateHandler, DestinationUnreachableAlertStateHandler>(nameof(DestinationUnreachableAlertStateHandler));
            iocManager.RegisterType<IAlertStateHandler, CommunicationChannelFaultAlertStateHandler>(nameof(CommunicationChannelFaultAlertStateHandler));

            // Notify extensions resolved as a set; each is named after its own class, so two
            // extensions for the same event kind can both be registered.
            iocManager.RegisterType<IAdlEventHandlingNotifyExt, DeviceDetectionTestResultEventHandlingNotifyExt>(nameof(DeviceDetectionTestResultEventHandlingNotifyExt));
            iocManager.RegisterType<IAdlEventHandlingNotifyExt, GsmCommunicationStatusInformationEventHandlingNotifyExt>(nameof(GsmCommunicationStatusInformationEventHandlingNotifyExt));
            iocManager.RegisterType<IAdlEventHandlingNotifyExt, PanelTestModeStartStatusEventHandlingNotifyExt>(nameof(PanelTestModeStartStatusEventHandlingNotifyExt));
            iocManager.RegisterType<IAdlEventHandlingNotifyExt, PanelTestModeEndStatusEventHandlingNotifyExt>(nameof(PanelTestModeEndStatusEventHandlingNotifyExt));
            iocManager.RegisterType<IAdlEventHandlingNotifyExt, PanelTestModeStartStatusSetInstallStateNotifyExt>(nameof(PanelTestModeStartStatusSetInstallStateNotifyExt));
            iocManager.RegisterType<IAdlEventHandlingNotifyExt, PanelTestModeEndStatusSetInstallStateNotifyExt>(nameof(PanelTestModeEndStatusSetInstallStateNotifyExt));

            // The three broker consumers share one interface and are told apart only by name: the
            // parser's RegistrationName, the literal "PostponedEvents", and "AlertRtProc" from
            // AlertRtProcMessageConsumer.
            iocManager.RegisterType<IServiceBrokerMessageConsumer, ParserMessageConsumer>(ParserMessageConsumer.RegistrationName);
            // Data holders and per-topic handlers used while parsing panel messages: the
            // out-of-home block, device state, labels and attribute parsing, data-lost periods,
            // panel data files, and the hourly step and EPA compliance records with their data
            // access.
            iocManager.RegisterType<IOOHBlock, OOHBlock>();
            iocManager.RegisterType<IDeviceState, DeviceState>();
            iocManager.RegisterType<IDeviceLabelManager, DeviceLabelManager>();
            iocManager.RegisterType<IDeviceAttributeHandler, DeviceAttributeHandler>();
            iocManager.RegisterType<INotifyPanelMessageArrivedHandler, NotifyPanelMessageArrivedHandler>();
            iocManager.RegisterType<IDataLostHanlder, DataLostHandler>();
            iocManager.RegisterType<IDataLostPeriod, DataLostPeriod>();
            iocManager.RegisterType<IOutOfHomeHanlder, OutOfHomeHandler>();
            iocManager.RegisterType<IPanelDataFileHandler, PanelDataFileHandler>();
            iocManager.RegisterType<IResidentHourlyStepRecordHandler, ResidentHourlyStepRecordHandler>();
            iocManager.RegisterType<IResidentHourlyStep, ResidentHourlyStep>();
            iocManager.RegisterType<IResidentHourlyEpaComplianceRecordsHandler, ResidentHourlyEpaComplianceRecordsHandler>();
            iocManager.RegisterType<IResidentHourlyEpaComplianceRecord, ResidentHourlyEpaComplianceRecord>();
            iocManager.RegisterType<IResidentHourlyStepRecordDataAccess, ResidentHourlyStepRecordDataAccess>();
            iocManager.RegisterType<IResidentHourlyEpaComplianceRecordsDataAccess, ResidentHourlyEpaComplianceRecordsDataAccess>();

            // The notification rule classes belong together: NotificationEventHandler takes the
            // parameters and the send validator through its constructor, along with
            // IDevicesDataManagerAdl registered above.
            iocManager.RegisterType<INotificationEventHandler, NotificationEventHandler>();
            iocManager.RegisterType<INotificationEventParameters, NotificationEventParameters>();
            iocManager.RegisterType<INotificationEventSendValidator, NotificationEventSendValidator>();
            iocManager.RegisterType<IServiceBrokerMessageConsumer, PostponedEventConsumer.PostponedEventConsumer>("PostponedEvents");
            iocManager.RegisterType<IServiceBrokerMessageConsumer, AlertRtProcMessageConsumer>(AlertRtProcMessageConsumer.RegistrationName);
            iocManager.RegisterType<IAdlPanelHandler, AdlPanelHandler>();
            // The only singleton here: one AffiliatedHandler instance serves every resolve for the
            // container's life, so any state it holds is shared by all callers.
            iocManager.RegisterType<IAffiliatedHandler, AffiliatedHandler>(IocRegistrationLifetime.Singleton);

            // Server event, panel information record, external system and USM parsing services,
            // each a single unnamed registration.
            iocManager.RegisterType<IServerEventFactory, ServerEventFactory>();
            iocManager.RegisterType<IServerEventHandler, ServerEventHandler>();
            iocManager.RegisterType<IPanelInformationRecordsHandler, PanelInformationRecordsHandler>();
            iocManager.RegisterType<IExternalSystemEventHandler, ExternalSystemEventHandler>();
            iocManager.RegisterType<IEventMessageParserUsm, EventMessageParserUsm>();
        }
    }
}
