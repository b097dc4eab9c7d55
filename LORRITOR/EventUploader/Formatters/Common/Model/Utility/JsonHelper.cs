/*
 * Reads single fields out of the JSON event objects that the uploader's formatters handle, and
 * turns them into typed values: ints, enums, ISO 8601 duration text, dates, locations and a few
 * entity objects. Most readers index into a nested "SpecificEvent" object, while some read
 * top-level fields such as PanelId, DeviceType, the time stamps, AlertAttributes, AccountDetails
 * and PanelDetails. The class holds no state, and every public method takes the whole event
 * object, so a caller picks only the readers whose keys its event type carries. A missing key or
 * badly formed value usually surfaces as an exception from the JSON indexer or a Parse call; only
 * the readers that check for null, fall back to a second key or use TryParse avoid that.
 * Panel-side device-type, restart-reason and file-type codes are mapped to uploader enums by
 * switch tables, and device details are resolved through LocationExtractor.
 */
using LORRITOR.EventUploader.Formatters.Common.Model.Entities;
using LORRITOR.EventUploader.Formatters.Common.Model.Enums;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using WeR.Infrastructure.Enums;
using WeR.Infrastructure.Enums.AdlEventModel;
using WeR.Infrastructure.Extenders;
using WeR.Infrastructure.Infrastructure.Ioc;
using WeR.Infrastructure.Interfaces.Panel;
using WeR.Infrastructure.Interfaces.Reports;
using WeR.Infrastructure.Logging;
using WeR.Infrastructure.Logging.Entites;

namespace LORRITOR.EventUploader.Formatters.Common.Model.Utility
{
    public static class JsonHelper
    {
        /// <summary>
        /// Reads the top-level "panelAccount" value as an int. A missing key gives a null token, so
        /// the ToString call throws NullReferenceException, and non-numeric text makes int.Parse
        /// throw FormatException.
        /// </summary>
        public static int ExtractAccountId(JObject jObject)
        {
            return int.Parse(jObject["panelAccount"].ToString());
        }

        /// <summary>
        /// The key is "PanelId" with a capital P, unlike "panelAccount"; JObject name lookups are
        /// case-sensitive, so the exact spelling matters.
        /// </summary>
        public static int ExtractPanelId(JObject jObject)
        {
            return int.Parse(jObject["PanelId"].ToString());
        }

        /// <summary>
        /// Maps panel DEVICE_TYPE codes to the uploader's LogicalDeviceTypes. Any value without its
        /// own case falls to ControlPanel and nothing is thrown; this includes GATEWAY and any
        /// integer that the callers cast to DEVICE_TYPE without a matching member.
        /// </summary>
        private static LogicalDeviceTypes ConvertToLogicalDeviceType(this DEVICE_TYPE type)
        {
            switch (type)
            {
                case DEVICE_TYPE.IPD:
                    return LogicalDeviceTypes.PIRMotionDetector;
                case DEVICE_TYPE.MGLS:
                    return LogicalDeviceTypes.MagneticContact;
                case DEVICE_TYPE.SK2:
                    return LogicalDeviceTypes.PhotoCamera;
                case DEVICE_TYPE.EP:
                    return LogicalDeviceTypes.SmokeDetector;
                case DEVICE_TYPE.EPA:
                    return LogicalDeviceTypes.WaterLeakageDetector;
                case DEVICE_TYPE.CP:
                    return LogicalDeviceTypes.ControlPanel;
                case DEVICE_TYPE.EngagerPendant:
                    return LogicalDeviceTypes.WirelessPendantEmergencyButton;
                case DEVICE_TYPE.EngagerStatic:
                    return LogicalDeviceTypes.WirelessStaticEmergencyButton;
                case DEVICE_TYPE.VPD:
                    return LogicalDeviceTypes.VoicePanicDetector;
                case DEVICE_TYPE.Red:
                    return LogicalDeviceTypes.ActivePendantEmergencyButton;
                case DEVICE_TYPE.GAS:
                    return LogicalDeviceTypes.GasSensor;
                case DEVICE_TYPE.MDsenseFall:
                    return LogicalDeviceTypes.FallDetector;
                default:
                    return LogicalDeviceTypes.ControlPanel;
            }
        }

        /// <summary>
        /// Reads SpecificEvent.deviceNumber, the same key ExtractDeviceNumber reads. If
        /// SpecificEvent is absent, indexing its null result throws NullReferenceException.
        /// </summary>
        public static int ExtractDeviceId(JObject jObject)
        {
            return int.Parse(jObject["SpecificEvent"]["deviceNumber"].ToString());
        }

        public static int ExtractDeviceNumber(JObject jObject)
        {
            return int.Parse(jObject["SpecificEvent"]["deviceNumber"].ToString());
        }

        /// <summary>
        /// Gathers the panel id from the top level, the device number from SpecificEvent and the
        /// device type from the top-level "DeviceType" key, then passes them to
        /// LocationExtractor.Instance in the order type, number, panel.
        /// </summary>
        public static IDeviceDetails ExtractDeviceDetails(JObject value)
        {
            var panelId = ExtractPanelId(value);
            var deviceNumber = ExtractDeviceNumber(value);

            var deviceType = ExtractDeviceType(value);
            return LocationExtractor.Instance.GetDeviceDetails(deviceType, deviceNumber, panelId);
        }

        /// <summary>
        /// Same lookup as ExtractDeviceDetails, except the device type comes from
        /// SpecificEvent.DeviceType. Pick the variant that matches where the event stores its type,
        /// because the other one throws when its key is missing.
        /// </summary>
        public static IDeviceDetails ExtractDeviceDetailsInSpecificEvent(JObject value)
        {
            var panelId = ExtractPanelId(value);
            var deviceNumber = ExtractDeviceNumber(value);

            var deviceType = ExtractDeviceTypeFromSpecificEvent(value);
            return LocationExtractor.Instance.GetDeviceDetails(deviceType, deviceNumber, panelId);
        }

        /// <summary>
        /// ToObject converts the JSON array of Links into a list of strings. A missing Links key
        /// gives a null token, and the call on it throws.
        /// </summary>
        public static IList<string> ExtractLinks(JObject jObject)
        {
            return jObject["SpecificEvent"]["Links"].ToObject<List<string>>();
        }

        /// <summary>
        /// AnnouncedTime and AnnouncementTime in the next method are separate keys. Both are
        /// returned as raw text with no date parsing.
        /// </summary>
        public static string ExtractAnnouncedTime(JObject jObject)
        {
            return jObject["SpecificEvent"]["AnnouncedTime"].ToString();
        }

        public static string ExtractAnnouncementTime(JObject jObject)
        {
            return jObject["SpecificEvent"]["AnnouncementTime"].ToString();
        }

        /// <summary>
        /// The parsed int is cast straight to EHCP_EVENT, so a number with no matching member
        /// passes through as a bare value.
        /// </summary>
        public static EHCP_EVENT ExtractEhcpEvent(JObject jObject)
        {
            return (EHCP_EVENT)int.Parse(jObject["SpecificEvent"]["ehcpEvent"].ToString());
        }

        /// <summary>
        /// Returns null when SpecificEvent has no VoicePanicAlarm object or that object has no
        /// ConfidenceLevel. A value that is present is still parsed strictly and throws if it is
        /// not numeric.
        /// </summary>
        public static int? ExtractConfidenceLevel(JObject jObject)
        {
            var voiceParams = jObject["SpecificEvent"]["VoicePanicAlarm"];
            if (voiceParams == null)
            {
                return null;
            }
            var cLevel = voiceParams["ConfidenceLevel"];
            if (cLevel != null)
            {
                return int.Parse(cLevel.ToString());
            }
            return null;
        }

        public static int ExtractReminderType(JObject jObject)
        {
            return int.Parse(jObject["SpecificEvent"]["ReminderType"].ToString());
        }

        /// <summary>
        /// Without a VoicePanicAlarm block the event counts as a button press and EmergencyButton
        /// is returned. With the block present, its AlarmType must exist and be numeric.
        /// </summary>
        public static EmergencyTriggerTypes ExtractTrigger(JObject jObject)
        {
            var voiceParams = jObject["SpecificEvent"]["VoicePanicAlarm"];
            if (voiceParams != null)
            {
                return (EmergencyTriggerTypes)int.Parse(voiceParams["AlarmType"].ToString());
            }
            return EmergencyTriggerTypes.EmergencyButton;
        }

        /// <summary>
        /// The raw panel restart code is cast to RestartReasonCodes and then narrowed by ConverCode
        /// to the uploader's smaller set.
        /// </summary>
        public static DeviceRestartReasonCodes ExtractReasonCode(JObject jObject)
        {
            var intValue = int.Parse(jObject["SpecificEvent"]["RestartReasonCode"].ToString());
            var code = (RestartReasonCodes)intValue;
            return ConverCode(code);

        }

        /// <summary>
        /// Folds the panel's finer codes together: both power-up variants become PowerUp, and both
        /// software variants become Software. Every other value becomes Unknown, including integers
        /// outside the enum.
        /// </summary>
        private static DeviceRestartReasonCodes ConverCode(RestartReasonCodes code)
        {
            switch (code)
            {
                case RestartReasonCodes.PowerUp:
                case RestartReasonCodes.PowerUp_MemoryCorruptOrNoKey:
                    return DeviceRestartReasonCodes.PowerUp;
                case RestartReasonCodes.External:
                    return DeviceRestartReasonCodes.External;
                case RestartReasonCodes.Software:
                case RestartReasonCodes.Software_HardFault:
                    return DeviceRestartReasonCodes.Software;
                case RestartReasonCodes.Brownout:
                    return DeviceRestartReasonCodes.Brownout;
                case RestartReasonCodes.ResetCommand:
                    return DeviceRestartReasonCodes.ResetCommand;
                case RestartReasonCodes.Unknown:
                default:
                    return DeviceRestartReasonCodes.Unknown;
            }
        }

        /// <summary>
        /// Reads the "timeSincePowerFailInMinutes" key and returns it as ISO 8601 duration text.
        /// </summary>
        public static string ExtractPowerFailInMinutes(JObject jObject)
        {
            var powerFailInMinutes = int.Parse(jObject["SpecificEvent"]["timeSincePowerFailInMinutes"].ToString());
            return ConvertDurationToString(powerFailInMinutes);
        }

        /// <summary>
        /// Despite the similar name, this reads the "timeSinceFailureDetectedMinutes" key. It
        /// formats the value the same way as ExtractPowerFailInMinutes.
        /// </summary>
        public static string ExtractTimeSincePowerFailInMinutes(JObject jObject)
        {
            var powerFailInMinutes = int.Parse(jObject["SpecificEvent"]["timeSinceFailureDetectedMinutes"].ToString());
            return ConvertDurationToString(powerFailInMinutes);
        }

        /// <summary>
        /// Splits whole minutes with integer division and remainder. For 90 the hours are 1 and the
        /// remainder 30, giving "PT1H30M"; 120 gives "PT2H" and 45 gives "PT45M". Zero gives an
        /// empty string, and so does any negative input, because then neither part is above zero.
        /// </summary>
        private static string ConvertDurationToString(int minutes)
        {
            var hours = minutes / 60;
            var reminderMinutes = minutes % 60;
            var res = "";
            if (hours > 0 && reminderMinutes > 0)
            {
                res = $"PT{hours}H{reminderMinutes}M";
            }
            else if (hours > 0)
            {
                res = $"PT{hours}H";
            }
            else if (reminderMinutes > 0)
            {
                res = $"PT{reminderMinutes}M";
            }
            return res;
        }

        /// <summary>
        /// Returned as a raw int, not turned into duration text like the power-fail readers.
        /// </summary>
        public static int ExtractTimeSinceMonitoredUserleftHomeMinutes(JObject jObject)
        {
            return int.Parse(jObject["SpecificEvent"]["timeSinceMonitoredUserleftHomeMinutes"].ToString());
        }

        /// <summary>
        /// Accepts either camelCase "activityType" or PascalCase "ActivityType" and prefers the
        /// camelCase key. If neither exists, the fallback lookup throws.
        /// </summary>
        public static ActivityTypes ExtractActivityType(JObject jObject)
        {
            var specEvent = jObject["SpecificEvent"];

            var toke = specEvent["activityType"];
            if (toke != null)
            {
                return (ActivityTypes)int.Parse(toke.ToString());
            }
            return (ActivityTypes)int.Parse(specEvent["ActivityType"].ToString());
        }

        /// <summary>
        /// Reads the same durationMinutes key as ExtractDurationMinutesIntValue, but returns it as
        /// ISO 8601 duration text instead of an int.
        /// </summary>
        public static string ExtractDurationMinutes(JObject jObject)
        {
            return ConvertDurationToString(int.Parse(jObject["SpecificEvent"]["durationMinutes"].ToString()));
        }

        public static int ExtractDurationMinutesIntValue(JObject jObject)
        {
            return int.Parse(jObject["SpecificEvent"]["durationMinutes"].ToString());
        }

        public static string ExtractDestination(JObject jObject)
        {
            return jObject["SpecificEvent"]["Destination"].ToString();
        }

        /// <summary>
        /// The key spelling "activiyPeriodStartTimeMinutes" must match the payload exactly. The
        /// value is returned as text, not parsed.
        /// </summary>
        public static string ExtractActiviyPeriodStartTimeMinutes(JObject jObject)
        {
            return jObject["SpecificEvent"]["activiyPeriodStartTimeMinutes"].ToString();
        }

        /// <summary>
        /// Prefers "batteryLevelPercentage" and falls back to "BatteryLevel". The fallback throws
        /// if that key is missing too.
        /// </summary>
        public static int ExtractBatteryLevel(JObject jObject)
        {
            var specEvent = jObject["SpecificEvent"];
            var toke = specEvent["batteryLevelPercentage"];
            return toke != null ? int.Parse(toke.ToString()) : int.Parse(specEvent["BatteryLevel"].ToString());
        }

        public static int ExtractTemperatureThreshold(JObject jObject)
        {
            return int.Parse(jObject["SpecificEvent"]["TemperatureThreshold"].ToString());
        }

        public static int ExtractMeasuredTemperature(JObject jObject)
        {
            return int.Parse(jObject["SpecificEvent"]["MeasuredTemperature"].ToString());
        }

        public static string ExtractDescription(JObject jObject)
        {
            return jObject["SpecificEvent"]["Description"].ToString();
        }

        /// <summary>
        /// Enum.Parse accepts either member names or numeric strings for both keys. Both parses run
        /// before the switch, so AttributeType must be present even for device types whose result
        /// ignores it.
        /// </summary>
        public static HardwareDeviceTypes ExtractHardwareDeviceTypes(JObject jObject)
        {
            DEVICE_TYPE deviceType = (DEVICE_TYPE)Enum.Parse(typeof(DEVICE_TYPE), jObject["SpecificEvent"]["deviceType"].ToString());
            PanelInformationRecordAttributeTypeEnum type = (PanelInformationRecordAttributeTypeEnum)Enum.Parse(typeof(PanelInformationRecordAttributeTypeEnum), jObject["SpecificEvent"]["AttributeType"].ToString());
            switch (deviceType)
            {
                case DEVICE_TYPE.IPD:
                    return HardwareDeviceTypes.PIRMotionDetector;
                case DEVICE_TYPE.MGLS:
                    return HardwareDeviceTypes.MGLS;
                case DEVICE_TYPE.SK2:
                    return HardwareDeviceTypes.IPD;

                case DEVICE_TYPE.EP:
                    return HardwareDeviceTypes.SK2;
                case DEVICE_TYPE.EPA:
                    return HardwareDeviceTypes.SK2;
                case DEVICE_TYPE.CP:
                    return HardwareDeviceTypes.ControlPanel;

                case DEVICE_TYPE.EngagerPendant:
                    return HardwareDeviceTypes.EP;
                case DEVICE_TYPE.EngagerStatic:
                    return HardwareDeviceTypes.SPB;
                // VPD and MDsenseFall each choose between two hardware variants by attribute type.
                // IntercomVersionAndEncryption selects TI or MDsense; any other attribute selects
                // NXP or MDsenseRadar.
                case DEVICE_TYPE.VPD:
                    if (type == PanelInformationRecordAttributeTypeEnum.IntercomVersionAndEncryption)
                    {
                        return HardwareDeviceTypes.TI;
                    }
                    return HardwareDeviceTypes.NXP;
                case DEVICE_TYPE.MDsenseFall:
                    if (type == PanelInformationRecordAttributeTypeEnum.IntercomVersionAndEncryption)
                    {
                        return HardwareDeviceTypes.MDsense;
                    }
                    return HardwareDeviceTypes.MDsenseRadar;

                case DEVICE_TYPE.Red:
                    return HardwareDeviceTypes.EPPlus;
                case DEVICE_TYPE.GATEWAY:
                    return HardwareDeviceTypes.ControlPanel;
                case DEVICE_TYPE.GAS:
                    return HardwareDeviceTypes.SK2;
                // Unlisted device types fall back to ControlPanel rather than throwing.
                default:
                    return HardwareDeviceTypes.ControlPanel;
            }
        }

        /// <summary>
        /// The major, minor, micro, build and sub-build version readers each treat their key as a
        /// required int; a missing key or non-numeric text throws.
        /// </summary>
        public static int ExtractMajorSoftwareVersion(JObject jObject)
        {
            return int.Parse(jObject["SpecificEvent"]["majorSoftwareVersion"].ToString());
        }

        public static int ExtractMinorSoftwareVersion(JObject jObject)
        {
            return int.Parse(jObject["SpecificEvent"]["minorSoftwareVersion"].ToString());
        }

        public static int ExtractMicroSoftwareVersion(JObject jObject)
        {
            return int.Parse(jObject["SpecificEvent"]["microSoftwareVersion"].ToString());
        }

        public static int ExtractBuildSoftwareVersion(JObject jObject)
        {
            return int.Parse(jObject["SpecificEvent"]["BuildVersion"].ToString());
        }

        /// <summary>
        /// Optional numeric field: the key must exist, but an empty or whitespace value returns
        /// null instead of throwing. The voice-file structure, phrase version, language code and
        /// recording readers below follow the same pattern.
        /// </summary>
        public static int? ExtractSoftwareSubVersion(JObject jObject)
        {
            var subVersion = jObject["SpecificEvent"]["SubVersion"].ToString();
            if (!string.IsNullOrWhiteSpace(subVersion))
            {
                return int.Parse(subVersion);
            }
            return null;
        }

        public static int ExtractSubBuildSoftwareVersion(JObject jObject)
        {
            return int.Parse(jObject["SpecificEvent"]["SubBuildVersion"].ToString());
        }

        public static int? ExtractStructureOfVoiceFile(JObject jObject)
        {
            var structureOfVoiceFile = jObject["SpecificEvent"]["StructureOfVoiceFile"].ToString();
            if (!string.IsNullOrWhiteSpace(structureOfVoiceFile))
            {
                return int.Parse(structureOfVoiceFile);
            }
            return null;
        }

        public static int? ExtractPhraseVersion(JObject jObject)
        {
            var phraseVersion = jObject["SpecificEvent"]["PhraseVersion"].ToString();
            if (!string.IsNullOrWhiteSpace(phraseVersion))
            {
                return int.Parse(phraseVersion);
            }
            return null;
        }

        public static int? ExtractLanguageCode(JObject jObject)
        {
            var langCode = jObject["SpecificEvent"]["LanguageCode"].ToString();
            if (!string.IsNullOrWhiteSpace(langCode))
            {
                return int.Parse(langCode);
            }
            return null;
        }

        public static int? ExtractRecording(JObject jObject)
        {
            var recording = jObject["SpecificEvent"]["Recording"].ToString();
            if (!string.IsNullOrWhiteSpace(recording))
            {
                return int.Parse(recording);
            }
            return null;
        }

        /// <summary>
        /// Unlike the device-type conversions, which fall back to ControlPanel, this mapping throws
        /// NotSupportedException for any code it does not list. Both CP and NewCPGSM map to
        /// FileTypes.ControlPanel.
        /// </summary>
        public static FileTypes ExtractFileType(JObject jObject)
        {
            var fileType = (FileDownloadTypes)int.Parse(jObject["SpecificEvent"]["fileType"].ToString());
            switch (fileType)
            {
                case FileDownloadTypes.CP: return FileTypes.ControlPanel;
                case FileDownloadTypes.IPD: return FileTypes.PIRMotionDetector;
                case FileDownloadTypes.SK2: return FileTypes.IPD;

                case FileDownloadTypes.SPB: return FileTypes.SPB;
                case FileDownloadTypes.MAIN_SK2: return FileTypes.SK2;
                case FileDownloadTypes.MGLS: return FileTypes.MGLS;

                case FileDownloadTypes.EP: return FileTypes.EP;
                case FileDownloadTypes.MAIN_VPD: return FileTypes.VPDMain;
                case FileDownloadTypes.EPA: return FileTypes.EPA;

                case FileDownloadTypes.EPPLUS: return FileTypes.EPPlus;
                case FileDownloadTypes.ConfigurationsFile: return FileTypes.ConfigurationsFile;
                case FileDownloadTypes.VoiceFile: return FileTypes.VoiceFile;

                case FileDownloadTypes.VSD_VPD: return FileTypes.VPDSecondary;

                case FileDownloadTypes.GSMModule: return FileTypes.GSMModule;
                case FileDownloadTypes.NewCPGSM: return FileTypes.ControlPanel;

                case FileDownloadTypes.RFDHost: return FileTypes.RFDHost;

                case FileDownloadTypes.RFDRadarSoftware: return FileTypes.RFDRadarSoftware;

                default: throw new NotSupportedException("FileTypes not supported");
            }
        }

        /// <summary>
        /// The parsed int is cast directly to FileDownloadResults without checking it is a defined
        /// member.
        /// </summary>
        public static FileDownloadResults ExtractResult(JObject jObject)
        {
            return (FileDownloadResults)int.Parse(jObject["SpecificEvent"]["result"].ToString());
        }

        /// <summary>
        /// Reads the top-level DeviceType as a number only; a member name here makes int.Parse
        /// throw, unlike ExtractHardwareDeviceTypes, which accepts names.
        /// </summary>
        public static LogicalDeviceTypes ExtractDeviceType(JObject jObject)
        {
            return ConvertToLogicalDeviceType((DEVICE_TYPE)int.Parse(jObject["DeviceType"].ToString()));
        }

        /// <summary>
        /// Same conversion as ExtractDeviceType, but reads DeviceType inside SpecificEvent.
        /// </summary>
        public static LogicalDeviceTypes ExtractDeviceTypeFromSpecificEvent(JObject jObject)
        {
            return ConvertToLogicalDeviceType((DEVICE_TYPE)int.Parse(jObject["SpecificEvent"]["DeviceType"].ToString()));
        }

        /// <summary>
        /// The payload key is spelled "transmitionType", and the lookup needs that exact spelling.
        /// </summary>
        public static TransmissionTypes ExtractTransmissionType(JObject jObject)
        {
            return (TransmissionTypes)int.Parse(jObject["SpecificEvent"]["transmitionType"].ToString());
        }

        /// <summary>
        /// The start and end activity-period times are returned as raw text, with no date
        /// conversion.
        /// </summary>
        public static string ExtractActivityPeriodStartTime(JObject jObject)
        {
            return jObject["SpecificEvent"]["ActivityPeriodStartTime"].ToString();
        }

        public static string ExtractActivityPeriodEndTime(JObject jObject)
        {
            return jObject["SpecificEvent"]["ActivityPeriodEndTime"].ToString();
        }

        /// <summary>
        /// Tries "rssRadioPercentage" first, then "rssiRadioLevelPercentage". It returns null only
        /// when neither key exists; a key that is present but not numeric still throws.
        /// </summary>
        public static int? ExtractRadioLevel(JObject jObject)
        {
            var specEvent = jObject["SpecificEvent"];
            var toke = specEvent["rssRadioPercentage"];
            if (toke != null)
            {
                return int.Parse(toke.ToString());
            }
            toke = specEvent["rssiRadioLevelPercentage"];
            if (toke != null)
            {
                return int.Parse(toke.ToString());
            }
            return null;
        }

        /// <summary>
        /// Slashes are replaced with dashes before Convert.ToDateTime, which parses with the
        /// current culture. The other top-level time readers and the link and rule-period readers
        /// below use the same pattern.
        /// </summary>
        public static DateTime ExtractPanelTime(JObject jObject)
        {
            return Convert.ToDateTime(jObject["PanelTime"].ToString().Replace("/", "-"));
        }

        public static DateTime ExtractPanelUtcTime(JObject jObject)
        {
            return Convert.ToDateTime(jObject["PanelUtcTime"].ToString().Replace("/", "-"));
        }

        public static DateTime ExtractServerTime(JObject jObject)
        {
            return Convert.ToDateTime(jObject["ServerTime"].ToString().Replace("/", "-"));
        }

        public static DateTime ExtractServerUTCTime(JObject jObject)
        {
            return Convert.ToDateTime(jObject["ServerUtcTime"].ToString().Replace("/", "-"));
        }

        public static string ExtractRuleType(JObject jObject)
        {
            return jObject["SpecificEvent"]["RuleType"].ToString();
        }

        public static int ExtractActualValue(JObject jObject)
        {
            return int.Parse(jObject["SpecificEvent"]["ActualValue"].ToString());
        }

        /// <summary>
        /// double.Parse uses the current culture, so the decimal separator in the payload must
        /// match it.
        /// </summary>
        public static double ExtractGrade(JObject jObject)
        {
            return double.Parse(jObject["SpecificEvent"]["Grade"].ToString());
        }

        /// <summary>
        /// Resolves an IResidentLowActivityReport from the IoC container and has it fill itself
        /// from the ActivityInfoReport token. Resolving comes first because ParseJson is an
        /// instance method on the resolved object.
        /// </summary>
        public static IResidentLowActivityReport ExtractLowActivityInfoReport(JObject jObject)
        {
            var jobj = jObject["SpecificEvent"]["ActivityInfoReport"];
            var residentLowActivityReport = IocManager.Instance.Resolve<IResidentLowActivityReport>();
            residentLowActivityReport.ParseJson(jobj);
            return residentLowActivityReport;
        }

        public static int ExtractExpectedValue(JObject jObject)
        {
            return int.Parse(jObject["SpecificEvent"]["ExpectedValue"].ToString());
        }

        /// <summary>
        /// Previous and new time zones are returned exactly as sent in the PreviousOlsonId and
        /// NewOlsonId keys, with no checking.
        /// </summary>
        public static string ExtractPreviousTimeZone(JObject jObject)
        {
            return jObject["SpecificEvent"]["PreviousOlsonId"].ToString();
        }

        public static string ExtractNewTimeZone(JObject jObject)
        {
            return jObject["SpecificEvent"]["NewOlsonId"].ToString();
        }

        /// <summary>
        /// Returns false when AlertAttributes is missing or empty. Otherwise the array becomes a
        /// list of AlertAttributeParameter, and the result is true when any entry is named
        /// AlertType with a non-null value equal to "Mobile", ignoring case.
        /// </summary>
        public static bool ExtractIsMobile(JObject jObject)
        {
            var attributes = jObject["AlertAttributes"];
            if (attributes == null || !attributes.Any())
            {
                return false;
            }
            var li = attributes.ToObject<List<AlertAttributeParameter>>();
            return li.Any(o => o.Name == AlertAttributeTypeEnum.AlertType && o.Value != null && o.Value.Equals("Mobile", StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Returns the value of the first MobileUniqueIdentifier entry. The result is null when the
        /// attribute array is missing or empty, when no such entry exists, or when that entry's
        /// value is itself null.
        /// </summary>
        public static string ExtractMobileIdentifier(JObject jObject)
        {
            string mobileId = null;

            var attributes = jObject["AlertAttributes"];
            if (attributes == null || !attributes.Any())
            {
                return null;
            }
            var tmpObj = attributes.ToObject<List<AlertAttributeParameter>>().Where(o => o.Name == AlertAttributeTypeEnum.MobileUniqueIdentifier)
                .Select(o => new Tuple<AlertAttributeTypeEnum, string>(o.Name, o.Value)).FirstOrDefault();

            if (tmpObj != null)
            {
                mobileId = tmpObj.Item2;
            }

            return mobileId;
        }

        /// <summary>
        /// Builds a Location from the first Latitude, Longitude, HorizontalAccuracy and
        /// GPSTimeStamp entries in AlertAttributes. It returns null when the array is missing or
        /// empty.
        /// </summary>
        public static Location ExtractLocation(JObject jObject)
        {
            var attributes = jObject["AlertAttributes"];
            if (attributes == null || !attributes.Any())
            {
                return null;
            }
            var location = new Location();
            var li = attributes.ToObject<List<AlertAttributeParameter>>();

            var latitude = li.Where(o => o.Name == AlertAttributeTypeEnum.Latitude).Select(o => new Tuple<AlertAttributeTypeEnum, string>(o.Name, o.Value)).FirstOrDefault();
            var longitude = li.Where(o => o.Name == AlertAttributeTypeEnum.Longitude).Select(o => new Tuple<AlertAttributeTypeEnum, string>(o.Name, o.Value)).FirstOrDefault();
            var horizontalAccuracy = li.Where(o => o.Name == AlertAttributeTypeEnum.HorizontalAccuracy).Select(o => new Tuple<AlertAttributeTypeEnum, string>(o.Name, o.Value)).FirstOrDefault();
            var gpsTimeStamp = li.Where(o => o.Name == AlertAttributeTypeEnum.GPSTimeStamp).Select(o => new Tuple<AlertAttributeTypeEnum, string>(o.Name, o.Value)).FirstOrDefault();

            // A GPSTimeStamp on its own does not produce a location; at least one of latitude,
            // longitude or accuracy must be present.
            if (latitude == null && longitude == null && horizontalAccuracy == null)
            {
                return null;
            }
            if (latitude != null)
            {
                // Latitude and longitude use float.Parse with the current culture, so a present
                // entry must hold numeric text or the call throws.
                location.Latitude = float.Parse(latitude.Item2);
            }
            if (longitude != null)
            {
                location.Longitude = float.Parse(longitude.Item2);
            }
            if (horizontalAccuracy != null)
            {
                // An empty accuracy value becomes null instead of throwing, unlike latitude and
                // longitude.
                if (string.IsNullOrEmpty(horizontalAccuracy.Item2))
                {
                    location.HorizontalAccuracy = null;
                }
                else
                {
                    location.HorizontalAccuracy = float.Parse(horizontalAccuracy.Item2);
                }

            }
            // TryParse is used here, so an unreadable timestamp just leaves GPSTimeStamp unset.
            if (gpsTimeStamp != null && DateTime.TryParse(gpsTimeStamp.Item2, out var gpsTimeStampDateTime))
            {
                location.GPSTimeStamp = gpsTimeStampDateTime;
            }
            return location;
        }

        public static ClientInformation ExtractClientInformation(JObject jObject)
        {
            var attributes = jObject["AlertAttributes"];
            if (attributes == null || !attributes.Any())
            {
                return null;
            }
            var clientInformation = new ClientInformation();
            return null;
        }

        /// <summary>
        /// AlertRawId must be text in a format Guid.Parse accepts; anything else throws
        /// FormatException.
        /// </summary>
        public static Guid ExtractAlertId(JObject jObject)
        {
            return Guid.Parse(jObject["AlertRawId"].ToString());
        }

        public static string ExtractNewPhoneNumber(JObject jObject)
        {
            return jObject["SpecificEvent"]["NewPhoneNumber"].ToString();
        }

        /// <summary>
        /// The numeric Channel value is cast to PanelCommunicationModuleTypes and then converted by
        /// the ToCommunicationLinkChannelTypes extension.
        /// </summary>
        public static CommunicationLinkChannelTypes ExtractCommunicationLinkChannel(JObject jObject)
        {
            return ((PanelCommunicationModuleTypes)int.Parse(jObject["SpecificEvent"]["Channel"].ToString())).ToCommunicationLinkChannelTypes();
        }

        /// <summary>
        /// Same two-step conversion as the channel reader: the numeric Reason is cast to
        /// CommunicationChannelFaultReasons, then converted to the uploader's reason type.
        /// </summary>
        public static CommunicationLinkReasonTypes ExtractCommunicationLinkReason(JObject jObject)
        {
            return ((CommunicationChannelFaultReasons)int.Parse(jObject["SpecificEvent"]["Reason"].ToString())).ToCommunicationLinkReasonTypes();
        }

        public static DateTime ExtractCommunicationLinkFailureTime(JObject jObject)
        {
            return Convert.ToDateTime(jObject["SpecificEvent"]["LinkFailureTime"].ToString().Replace("/", "-"));
        }

        public static DateTime ExtractCommunicationLinkRestoreTime(JObject jObject)
        {
            return Convert.ToDateTime(jObject["SpecificEvent"]["LinkRestoreTime"].ToString().Replace("/", "-"));
        }

        /// <summary>
        /// The period start and end times are nested one level deeper, under SpecificEvent.Period.
        /// </summary>
        public static DateTime ExtractRulePeriodStartTime(JObject jObject)
        {
            return Convert.ToDateTime(jObject["SpecificEvent"]["Period"]["StartTime"].ToString().Replace("/", "-"));
        }

        public static DateTime ExtractRulePeriodEndTime(JObject jObject)
        {
            return Convert.ToDateTime(jObject["SpecificEvent"]["Period"]["EndTime"].ToString().Replace("/", "-"));
        }

        /// <summary>
        /// bool.Parse accepts "True" or "False" in any case. A JSON boolean token prints in that
        /// form, so both real booleans and those strings parse.
        /// </summary>
        public static bool ExtractRulePeriodIs24Hours(JObject jObject)
        {
            return bool.Parse(jObject["SpecificEvent"]["Period"]["Is24Hours"].ToString());
        }

        /// <summary>
        /// Turns the GroupDeviceList array into its JSON text, strips line breaks and brackets, and
        /// splits on commas; int.Parse tolerates the leftover whitespace. For [3, 5] the text
        /// reduces to "3" and "5" with spaces around them, giving 3 and 5. An empty array leaves
        /// one empty piece, which int.Parse rejects.
        /// </summary>
        public static List<ActivityTypes> ExtractRuleGroupDeviceList(JObject jObject)
        {
            return jObject["SpecificEvent"]["Rule"]["GroupDeviceList"]
                        .ToString()
                        .Replace("\r\n", string.Empty)
                        .Replace("]", string.Empty)
                        .Replace("[", string.Empty)
                        .Split(',')
                        .Select(o => (ActivityTypes)(int.Parse(o))
                        ).ToList();
        }

        /// <summary>
        /// Both keys under AccountDetails are required; if either one, or the AccountDetails
        /// object, is missing, the ToString call throws.
        /// </summary>
        public static AccountDetails ExtractAccountDetails(JObject jObject)
        {
            return new AccountDetails
            {
                ServiceProviderAccountNumber = jObject["AccountDetails"]["ServiceProviderAccountNumber"].ToString(),
                ServicePackageCode = jObject["AccountDetails"]["ServicePackageCode"].ToString()
            };
        }

        /// <summary>
        /// Creates a new Logger on every call and logs the whole event and its PanelDetails before
        /// reading any field. Because step 02 calls ToString on PanelDetails, a missing
        /// PanelDetails object throws at that point.
        /// </summary>
        public static PanelDetails ExtractPanelDetails(JObject jObject)
        {
            var info = new PanelDetails();
            var logger = new Logger(typeof(JsonHelper),WeRLogicalUnit.LogicalUnit_Eup__Formatters);
            logger.Info("JsonHelper.ExtractPanelDetails", string.Format("01 - the jobj : {0}", jObject.ToString()));
            logger.Info("JsonHelper.ExtractPanelDetails", string.Format("02 - the panelDetails : {0}", jObject["PanelDetails"].ToString()));
             
            info.SerialNumber = jObject["PanelDetails"]["SerialNumber"].ToString();
            info.ServiceProviderSerialNumber = jObject["PanelDetails"]["ServiceProviderSerialNumber"].ToString();
            // The numeric Type is cast to PanelDeviceTypes and then mapped by
            // ToEupPanelDeviceTypes to the type stored on the result.
            PanelDeviceTypes deviceType = (PanelDeviceTypes)int.Parse(jObject["PanelDetails"]["Type"].ToString());

            info.Type = deviceType.ToEupPanelDeviceTypes();

            logger.Info("JsonHelper.ExtractPanelDetails", string.Format("03 - data in object - devicetype:{0}, serialnumber:{1}, serviceproviderserialnumber:{2}",info.Type.ToString(), info.SerialNumber, info.ServiceProviderSerialNumber));
            return info;
        }

        /// <summary>
        /// Enum.TryParse accepts either a member name or a number. Text it cannot match gives
        /// Unknown instead of an exception.
        /// </summary>
        public static AlarmReceiverEventReceivedStatusTypes ExtractAlarmReceiverEventReceivedStatus(JObject jObject)
        {
            if (Enum.TryParse<DualCommunicationStatusTypes>(jObject.SafeReadValueFromElement("DualCommunicationStatusType"), out DualCommunicationStatusTypes alarmReceiverEventReceiveTypes))
            {
                return (alarmReceiverEventReceiveTypes).ToAlarmReceiverEventReceivedStatusTypes();
            }
            return AlarmReceiverEventReceivedStatusTypes.Unknown;
        }
    }
}
