/*
 * Numbers each kind of server message from 1 to 37 without gaps, then adds second names that reuse
 * those values. Changing a primary value also changes its alias.
 */
namespace ServiceBroker.Infrastructure.Enums
{
    public enum ServerMessageTypes
    {
        AdlAlert = 1,
        AdlAlertByte = 2,
        Usm = 3,
        PanelsGroup = 4,
        AdlActivities = 5,
        AdlActivitiesByte = 6,
        AnalyzerPanelsGroup = 7,
        HeartBeat = 8,
        PushConfigPanelsGroup = 9,
        PushConfigPanelState = 10,
        AdlAlertRtProc = 11,
        EupHealthCare = 12,
        EupBumblebee = 13,
        EupInternalSubscriberManager = 14,
        AdlAlertVideoProc = 15,
        GsmReception = 16,
        DeviceDetectionTestResultClientUpdate = 17,
        PanelTestModeStartStatus = 18,
        PanelTestModeEndStatus = 19,
        PushConfigPanelFileGeneration = 20,
        PanelCommands = 21,
        AdlManualAlert = 22,
        CaregiversGroup = 23,
        ServerEvent = 24,
        PanelInformationRecords = 25,
        PushNotificationPanelGroups = 26,
        PushNotificationFeedback = 27,
        KafkaMessage = 28,
        PersMessage = 29,
        NotificationMessage = 30,
        CommandSendingToPanel = 31,
        SmsMessage = 32,
        FtpManagerJob = 33,
        PanelCommandManager = 34,
        MaintenanceJob = 35,
        TimerJob = 36,
        PostponedEvent = 37,

        // Other names the consumers use for the same kinds.
        Alert = AdlAlertByte,
        /// <summary>
        /// Because aliases share values, ToString on such a value may give either name, and
        /// Enum.Parse accepts both.
        /// </summary>
        UsmProtocol = Usm,
        Activities = AdlActivities,
        ActivitiesBytes = AdlActivitiesByte,
        /// <summary>
        /// Has the same value, 25, as PanelInformationRecords, since the enum has no separate byte
        /// member for it.
        /// </summary>
        PanelInformationRecordsBytes = PanelInformationRecords,
        MessageTypeFtpManagerService = FtpManagerJob,
        PostponedTriggeredEvent = PostponedEvent
    }
}
