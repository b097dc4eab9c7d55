/*
 * Maps panel settings between the camelCase names used in an external configuration file and
 * AdlConfigFileFieldIdsEnum, and encodes each setting's value as text. A caller first resolves a
 * name with TryParsePanelInfoFieldFromString, then passes the resulting field id and the raw value
 * to ParseAttributeValueByType. That method emits "1"/"0" for flags, uppercase hexadecimal for
 * numbers and enums, and the unchanged text for string fields. No state is shared: the mapping
 * dictionary is rebuilt on each lookup.
 */
using System.Linq;
using System;

using WeR.Infrastructure.Entites.ConfigFileGeneration;
using System.Collections.Generic;

namespace BL.Settings.Adl.ConfigFileGeneration
{
    public static class AdlConfigFileFieldIdsEnumExternalFileExt
    {
        /// <summary>
        /// Resolves an external-file field name to its enum member by scanning the mapping,
        /// ignoring case. For example, "SpeakerVolume" resolves to Adl_Panel_SpeakerVolume. A name
        /// that is absent, empty or null yields null rather than throwing, so callers must check
        /// HasValue.
        /// </summary>
        public static AdlConfigFileFieldIdsEnum? TryParsePanelInfoFieldFromString(this string value)
        {
            AdlConfigFileFieldIdsEnum? result = null;

            // The comparison is a linear search over values, not a key lookup, because the
            // dictionary is keyed by enum. Equals(null) is false for every entry, so a null input
            // falls through to no match.
            var kvpList = GetHeaderFileIdToStringMapping().Where(x => x.Value != null && x.Value.Equals(value, StringComparison.InvariantCultureIgnoreCase)).ToList();

            // If several strings matched, First would return whichever the dictionary enumerates
            // first. The strings are distinct even ignoring case, so at most one matches.
            if (kvpList.Any())
            {
                result = kvpList.First().Key;
            }

            return result;
        }

        /// <summary>
        /// A new dictionary is built on every call, so each lookup allocates the full table. Adding
        /// a field here makes it reachable by name. ParseAttributeValueByType also needs a matching
        /// case, or the encoded value comes back null.
        /// </summary>
        private static Dictionary<AdlConfigFileFieldIdsEnum, string> GetHeaderFileIdToStringMapping()
        {
            return new Dictionary<AdlConfigFileFieldIdsEnum, string>
            {
                { AdlConfigFileFieldIdsEnum.Adl_Panel_Supervision_Reports_Inteval_Period, "activityReportIntervalInMinutes" },
                { AdlConfigFileFieldIdsEnum.Adl_Panel_Periodic_Test_Period_In_Minutes, "periodicTestPeriodInMinutes" },
                { AdlConfigFileFieldIdsEnum.Adl_Panel_Remote_Caller_Service_Status, "enableRemoteCallIn" },
                { AdlConfigFileFieldIdsEnum.Adl_Panel_Remote_Caller_Service_Number_Of_Rings, "remoteCallInNumberOfRings" },
                { AdlConfigFileFieldIdsEnum.Adl_Panel_Remote_Caller_Service_Sound_Enable, "enableSoundOfRemoteCallInRings" },
                { AdlConfigFileFieldIdsEnum.Adl_Panel_Remote_Caller_Service_EnableCombinedDnis_AccountNumberVal, "combineDNISWithAccountNumber" },
                { AdlConfigFileFieldIdsEnum.Adl_Panel_Remote_Caller_Service_CallNumberPND, "DNIS" },
                { AdlConfigFileFieldIdsEnum.Adl_Panel_BLE_Enable, "enableBLEInPendants" },
                { AdlConfigFileFieldIdsEnum.Adl_Panel_BLE_Keep_Alive, "enableBLEKeepAliveInPendants" },
                { AdlConfigFileFieldIdsEnum.Adl_Panel_Fall_Detection_Sensitivity, "fallDetectionSensitivity" },
                { AdlConfigFileFieldIdsEnum.Adl_Panel_Pendant_Usage_Report_Interval, "pendantUsageReportIntervalInHours" },
                { AdlConfigFileFieldIdsEnum.Adl_Panel_IsFallDetectionEnabledForNewPendants, "enableFallDetectionForNewPendant" },
                { AdlConfigFileFieldIdsEnum.Adl_Panel_ConstantFallAlarmEnableStatus, "enableFreeFallAlarm" },
                { AdlConfigFileFieldIdsEnum.Adl_Panel_CellularSTUN_EnableStatus, "enableCellularSTUN" },
                { AdlConfigFileFieldIdsEnum.Adl_Panel_CellularSTUN_Interval, "cellularSTUNIntervalInSeconds" },
                { AdlConfigFileFieldIdsEnum.Adl_Panel_EthernetSTUN_EnableStatus, "enableEthernetSTUN" },
                { AdlConfigFileFieldIdsEnum.Adl_Panel_EthernetSTUN_Interval, "ethernetSTUNIntervalInSeconds" },
                { AdlConfigFileFieldIdsEnum.Adl_Panel_Conversation_Mode, "conversationMode" },
                { AdlConfigFileFieldIdsEnum.Adl_Panel_SpeakerVolume, "speakerVolume" },
                { AdlConfigFileFieldIdsEnum.adl_panel_Voice_Reminders_Enable, "enableVoiceReminders" },
                { AdlConfigFileFieldIdsEnum.Adl_Panel_Silence_Voice_Announcements_Enabled, "silenceVoiceAnnouncements" },
                { AdlConfigFileFieldIdsEnum.Adl_Panel_Cellular_Audio_Codecs, "cellularAudioCodecs" },
                { AdlConfigFileFieldIdsEnum.adl_Panel_Announcement_Volume, "announcementVolume" },
                { AdlConfigFileFieldIdsEnum.adl_Panel_Medical_Siren_Duration_In_Seconds, "medicalSirenDurationInSeconds" },
                { AdlConfigFileFieldIdsEnum.adl_Panel_Trouble_Led_Enabled, "enableTroubleLED" },
                { AdlConfigFileFieldIdsEnum.Adl_Panel_Landline_DTMF_blocking_period_in_seconds, "LandlineDTMFBlockingPeriodInSeconds" },
                { AdlConfigFileFieldIdsEnum.Adl_Panel_Cellular_DTMF_blocking_period_in_seconds, "CellularDTMFBlockingPeriodInSeconds" },
                { AdlConfigFileFieldIdsEnum.Adl_Panel_Emergency_LED_Duration, "emergencyLEDDurationInSeconds" },
                { AdlConfigFileFieldIdsEnum.Adl_Panel_Account, "account" },
                { AdlConfigFileFieldIdsEnum.Adl_Panel_Voice_Detection_Default_Score_For_One_Phrase, "voiceDetectionDefaultScoreForOnePhrase" },
                { AdlConfigFileFieldIdsEnum.Adl_Panel_Voice_Detection_Default_Score_For_Both_Phrases, "voiceDetectionDefaultScoreForBothPhrases" },
                { AdlConfigFileFieldIdsEnum.Adl_Panel_Pendant_Supervision_Loss_Threshold_In_Minutes, "pendantSupervisionLossThresholdInMinutes" },
                { AdlConfigFileFieldIdsEnum.Adl_Panel_Heat_Threshold_In_Celsius, "heatThresholdInCelsius" },
                { AdlConfigFileFieldIdsEnum.Adl_Panel_Freeze_Threshold_In_Celsius, "freezeThresholdInCelsius" },
                { AdlConfigFileFieldIdsEnum.Adl_Panel_Authentication_Password, "authenticationPassword" },
                { AdlConfigFileFieldIdsEnum.Adl_Panel_Automatic_Log_Transmission, "enableAutomaticLogTransmission" },
                { AdlConfigFileFieldIdsEnum.Adl_Panel_TechnicalVoiceAnnouncement_Enable, "enableTechnicalVoiceAnnouncements" },
                { AdlConfigFileFieldIdsEnum.Adl_Panel_FunctionalVoiceAnnouncement_Enable, "enableFunctionalVoiceAnnouncements" },
                { AdlConfigFileFieldIdsEnum.Adl_Panel_ConfiguredReminderVoiceAnnouncement_Enable, "enableConfiguredReminderVoiceAnnouncements" },
                { AdlConfigFileFieldIdsEnum.Adl_Panel_SafetyAlarmVoiceAnnouncement_Enable, "enableSafetyAlarmVoiceAnnouncements" },
                { AdlConfigFileFieldIdsEnum.Adl_Panel_MedicalAlarmVoiceAnnouncement_Enable, "enableMedicalAlarmVoiceAnnouncements" },
                { AdlConfigFileFieldIdsEnum.Adl_Panel_FourthTroubleLED_CommunicationLoss, "enableCommunicationLossTroubleLed" },
                { AdlConfigFileFieldIdsEnum.Adl_Panel_FourthTroubleLED_SupervisionLoss, "enableSupervisionLossTroubleLed" },
                { AdlConfigFileFieldIdsEnum.Adl_Panel_FourthTroubleLED_PanelLowBatteryOrMissingBattery, "enablePanelBatteryLowOrMissingTroubleLed" },
                { AdlConfigFileFieldIdsEnum.Adl_Panel_FourthTroubleLED_PeripheralTamper, "enablePeripheralTamperTroubleLed" },
                { AdlConfigFileFieldIdsEnum.Adl_Panel_FourthTroubleLED_PanelPowerSupply, "enablePanelPowerSupplyTroubleLed" },
                { AdlConfigFileFieldIdsEnum.Adl_Panel_FourthTroubleLED_PeripheralLowBattery, "enablePeripheralLowBatteryTroubleLed" },
                { AdlConfigFileFieldIdsEnum.Adl_Panel_FourthTroubleLED_JammingDetection, "enableJammingDetectionTroubleLed" },
                { AdlConfigFileFieldIdsEnum.Adl_Panel_FourthTroubleLED_CellularSelfTestFailure, "enableCellularSelfTestFailureTroubleLed" },
                { AdlConfigFileFieldIdsEnum.Adl_Panel_SecondaryCommunicationLED_IsEnabled, "enableCommunicationLed" },
                { AdlConfigFileFieldIdsEnum.Adl_Panel_SecondaryPowerLED_IsEnabled, "enablePowerLed" },
                { AdlConfigFileFieldIdsEnum.Adl_Panel_ConnectivityTestIndications_IsEnabled, "enableConnectivityTestIndications" },
                { AdlConfigFileFieldIdsEnum.Adl_Panel_FixedBlueAmbientLIghtLED_Enable, "enableFixedBlueAmbientLed" },
                { AdlConfigFileFieldIdsEnum.Adl_Panel_AmbientLightLedForVoiceAnnouncements_Enable, "enableBlinkingAmbientLedForVoiceAnnouncements" },
                { AdlConfigFileFieldIdsEnum.Adl_Panel_CellularProviderLock_Enable, "enableCellularProviderLock" },
                { AdlConfigFileFieldIdsEnum.Adl_Panel_LockedCellularProvider_MCCMNC, "lockedCellularProviderMccMnc" },
                { AdlConfigFileFieldIdsEnum.Adl_Panel_SwitchCellularProviderAutomatically_Enable, "switchCellularProviderAutomatically" },
            };
        }

        /// <summary>
        /// Encodes a raw input string for the given field according to the field's type. Parse
        /// failures are not caught: a malformed value or a null input throws from bool.Parse,
        /// int.Parse, sbyte.Parse, Enum.Parse or Split and propagates to the caller.
        /// </summary>
        public static string ParseAttributeValueByType(this AdlConfigFileFieldIdsEnum fieldId, string inputValue)
        {
            switch (fieldId)
            {
                case AdlConfigFileFieldIdsEnum.Adl_Panel_Remote_Caller_Service_Status:
                case AdlConfigFileFieldIdsEnum.Adl_Panel_Remote_Caller_Service_Sound_Enable:
                case AdlConfigFileFieldIdsEnum.Adl_Panel_Remote_Caller_Service_EnableCombinedDnis_AccountNumberVal:
                case AdlConfigFileFieldIdsEnum.Adl_Panel_BLE_Enable:
                case AdlConfigFileFieldIdsEnum.Adl_Panel_BLE_Keep_Alive:
                case AdlConfigFileFieldIdsEnum.Adl_Panel_IsFallDetectionEnabledForNewPendants:
                case AdlConfigFileFieldIdsEnum.Adl_Panel_ConstantFallAlarmEnableStatus:
                case AdlConfigFileFieldIdsEnum.Adl_Panel_CellularSTUN_EnableStatus:
                case AdlConfigFileFieldIdsEnum.Adl_Panel_EthernetSTUN_EnableStatus:
                case AdlConfigFileFieldIdsEnum.adl_panel_Voice_Reminders_Enable:
                case AdlConfigFileFieldIdsEnum.Adl_Panel_Silence_Voice_Announcements_Enabled:
                case AdlConfigFileFieldIdsEnum.adl_Panel_Trouble_Led_Enabled:
                case AdlConfigFileFieldIdsEnum.Adl_Panel_TechnicalVoiceAnnouncement_Enable:
                case AdlConfigFileFieldIdsEnum.Adl_Panel_FunctionalVoiceAnnouncement_Enable:
                case AdlConfigFileFieldIdsEnum.Adl_Panel_ConfiguredReminderVoiceAnnouncement_Enable:
                case AdlConfigFileFieldIdsEnum.Adl_Panel_SafetyAlarmVoiceAnnouncement_Enable:
                case AdlConfigFileFieldIdsEnum.Adl_Panel_MedicalAlarmVoiceAnnouncement_Enable:
                case AdlConfigFileFieldIdsEnum.Adl_Panel_FourthTroubleLED_CommunicationLoss:
                case AdlConfigFileFieldIdsEnum.Adl_Panel_FourthTroubleLED_SupervisionLoss:
                case AdlConfigFileFieldIdsEnum.Adl_Panel_FourthTroubleLED_PanelLowBatteryOrMissingBattery:
                case AdlConfigFileFieldIdsEnum.Adl_Panel_FourthTroubleLED_PeripheralTamper:
                case AdlConfigFileFieldIdsEnum.Adl_Panel_FourthTroubleLED_PanelPowerSupply:
                case AdlConfigFileFieldIdsEnum.Adl_Panel_FourthTroubleLED_PeripheralLowBattery:
                case AdlConfigFileFieldIdsEnum.Adl_Panel_FourthTroubleLED_JammingDetection:
                case AdlConfigFileFieldIdsEnum.Adl_Panel_FourthTroubleLED_CellularSelfTestFailure:
                case AdlConfigFileFieldIdsEnum.Adl_Panel_SecondaryCommunicationLED_IsEnabled:
                case AdlConfigFileFieldIdsEnum.Adl_Panel_SecondaryPowerLED_IsEnabled:
                case AdlConfigFileFieldIdsEnum.Adl_Panel_ConnectivityTestIndications_IsEnabled:
                case AdlConfigFileFieldIdsEnum.Adl_Panel_FixedBlueAmbientLIghtLED_Enable:
                case AdlConfigFileFieldIdsEnum.Adl_Panel_AmbientLightLedForVoiceAnnouncements_Enable:
                case AdlConfigFileFieldIdsEnum.Adl_Panel_CellularProviderLock_Enable:
                case AdlConfigFileFieldIdsEnum.Adl_Panel_SwitchCellularProviderAutomatically_Enable:
                    // Only "true" or "false" in any letter case, with surrounding whitespace
                    // allowed, is accepted. So "True" becomes "1", while "1" or "yes" throws
                    // FormatException.
                    return bool.Parse(inputValue) ? "1" : "0";
                case AdlConfigFileFieldIdsEnum.Adl_Panel_Remote_Caller_Service_CallNumberPND:
                case AdlConfigFileFieldIdsEnum.Adl_Panel_Authentication_Password:
                case AdlConfigFileFieldIdsEnum.Adl_Panel_Account:
                case AdlConfigFileFieldIdsEnum.Adl_Panel_LockedCellularProvider_MCCMNC:
                    // Text fields are passed through untouched, including null or empty values.
                    return inputValue;
                case AdlConfigFileFieldIdsEnum.Adl_Panel_Supervision_Reports_Inteval_Period:
                case AdlConfigFileFieldIdsEnum.Adl_Panel_Remote_Caller_Service_Number_Of_Rings:
                case AdlConfigFileFieldIdsEnum.Adl_Panel_Fall_Detection_Sensitivity:
                case AdlConfigFileFieldIdsEnum.Adl_Panel_Pendant_Usage_Report_Interval:
                case AdlConfigFileFieldIdsEnum.Adl_Panel_CellularSTUN_Interval:
                case AdlConfigFileFieldIdsEnum.Adl_Panel_EthernetSTUN_Interval:
                case AdlConfigFileFieldIdsEnum.Adl_Panel_SpeakerVolume:
                case AdlConfigFileFieldIdsEnum.adl_Panel_Announcement_Volume:
                case AdlConfigFileFieldIdsEnum.Adl_Panel_Siren_Volume:
                case AdlConfigFileFieldIdsEnum.Adl_Panel_Landline_DTMF_blocking_period_in_seconds:
                case AdlConfigFileFieldIdsEnum.Adl_Panel_Cellular_DTMF_blocking_period_in_seconds:
                case AdlConfigFileFieldIdsEnum.Adl_Panel_Voice_Detection_Default_Score_For_One_Phrase:
                case AdlConfigFileFieldIdsEnum.Adl_Panel_Voice_Detection_Default_Score_For_Both_Phrases:
                case AdlConfigFileFieldIdsEnum.Adl_Panel_Pendant_Supervision_Loss_Threshold_In_Minutes:
                case AdlConfigFileFieldIdsEnum.adl_Panel_Medical_Siren_Duration_In_Seconds:
                case AdlConfigFileFieldIdsEnum.Adl_Panel_Emergency_LED_Duration:
                case AdlConfigFileFieldIdsEnum.Adl_Panel_Periodic_Test_Period_In_Minutes:
                    // Decimal text becomes uppercase hex with no padding or prefix, for example
                    // "60" → "3C" and "255" → "FF". A negative value such as "-1" becomes its
                    // 32-bit two's-complement form "FFFFFFFF". int.Parse uses the current culture.
                    return int.Parse(inputValue).ToString("X");
                case AdlConfigFileFieldIdsEnum.Adl_Panel_Heat_Threshold_In_Celsius:
                case AdlConfigFileFieldIdsEnum.Adl_Panel_Freeze_Threshold_In_Celsius:
                    // Temperatures must fit in a signed byte (-128..127), otherwise sbyte.Parse
                    // throws OverflowException. Formatting an sbyte as hex yields its 8-bit two's
                    // complement, so "-5" → "FB" and "30" → "1E".
                    return sbyte.Parse(inputValue).ToString("X");
                case AdlConfigFileFieldIdsEnum.Adl_Panel_Conversation_Mode:
                    // Enum.Parse accepts a member name, matched case-sensitively, or a numeric
                    // string. The member's integer value is then written as hex. An unknown name
                    // throws ArgumentException.
                    return ((int)(AdlConfigFilePanelConversationModeEnum)(Enum.Parse(typeof(AdlConfigFilePanelConversationModeEnum), inputValue))).ToString("X");
                case AdlConfigFileFieldIdsEnum.Adl_Panel_Automatic_Log_Transmission:
                    // Uses the same name-to-integer-to-hex path as the conversation mode, but with
                    // PanelFtpLogShipmentEnum.
                    return ((int)(PanelFtpLogShipmentEnum)(Enum.Parse(typeof(PanelFtpLogShipmentEnum), inputValue))).ToString("X");
                case AdlConfigFileFieldIdsEnum.Adl_Panel_Cellular_Audio_Codecs:
                    // The input is a comma-separated list. The pieces are not trimmed, so spaces
                    // after commas reach ParselAudioCodecEnum as-is. That call folds them into one
                    // value, which is written as a single hex number.
                    var splittedValues = inputValue.Split(',');
                    return ((int)splittedValues.ParselAudioCodecEnum()).ToString("X");
            }
            // Reached for any field without a case above; callers get null instead of an
            // exception.
            return null;
        }
    }
}
