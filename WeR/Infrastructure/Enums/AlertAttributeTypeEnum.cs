/*
 * Keys take implicit values by order, from ALERT_ATTR_ARM_TYPE at 0 to rssRadioPercentage at 41,
 * so adding a key mid-list renumbers every key after it.
 */
namespace WeR.Infrastructure.Enums
{
    /// <summary>
    /// The key of an alert attribute. A key that one class writes and another reads under another name shares its value.
    /// </summary>
    public enum AlertAttributeTypeEnum
    {
        ALERT_ATTR_ARM_TYPE,
        ALERT_ATTR_DEVICE_IDENTIFIER,
        ALERT_ATTR_PANEL_NUMBER,
        ALERT_ATTR_PANEL_SSID_LEVEL,
        AlertType,
        BatteryLevelPercentage,
        COMMAND_ID,
        COMMAND_TYPE,
        Channel,
        DestinationType,
        DeviceId,
        DeviceIdentifier,
        DeviceLabel,
        DeviceNumber,
        EDCE_PANEL_COMMUNICATION_CHANNEL,
        EventDeviceBatteryLevel,
        EventDeviceLabel,
        FallDetectedScenario,
        ForcedOutputId,
        GPSTimeStamp,
        HorizontalAccuracy,
        InterfaceId,
        LOCK_STATE,
        LanguageCode,
        Latitude,
        LocationIssuedAt,
        Longitude,
        MobileUniqueIdentifier,
        PanelAlertSubType,
        PanelId,
        PanelNo,
        PanicType,
        PhraseVersion,
        RULE_ID,
        Recording,
        SPTYPE,
        STATUS,
        STATUS_REASON,
        StructureOfVoiceFile,
        device_actvt_type,
        device_identifier,
        rssRadioPercentage,
        /// <summary>
        /// These two add no value of their own: ChangeLockStatusResultForEvent is 36 like STATUS,
        /// and PanelCommunicationModuleType is 8 like Channel, so either name selects the same key
        /// and ToString may print either name.
        /// </summary>
        ChangeLockStatusResultForEvent = STATUS,
        PanelCommunicationModuleType = Channel
    }
}
