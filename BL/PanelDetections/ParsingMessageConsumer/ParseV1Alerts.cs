/*
 * Turns a raw ASCII alert frame from a panel into an AlertMsg. ParseBytes checks the fixed header
 * with a regex anchored at the start of the string, then fills in the account, counters, protocol
 * type and time-zone-adjusted times. It returns early for acknowledgements and for retries that
 * are already stored. For any other frame it first passes the body to the injected event parser
 * factory through TryParseMessage; if that returns null, it cuts the body at fixed offsets and
 * uses a three-letter group code to build one specific event type. Afterwards it may attach device
 * attributes, may replace the device type, and stores the result in messageRecord.
 */
using BL.PanelDetections.Alert;
using LORRITOR.Bumblebee.Common.Types;
using LORRITOR.TimeZone;
using LORRITOR.Zeus.Core.Model;
using System.Data;
using System.Globalization;
using System.Text.RegularExpressions;
using WeR.Infrastructure.Entites;
using WeR.Infrastructure.Entites.ADL;
using WeR.Infrastructure.Entites.Panel;
using WeR.Infrastructure.Entites.TimeZone;
using WeR.Infrastructure.Enums;
using WeR.Infrastructure.Enums.AdlEventModel;
using WeR.Infrastructure.Infrastructure.Ioc;
using WeR.Infrastructure.Interfaces.AdlEventModel;
using WeR.Infrastructure.Interfaces.Alerts;
using WeR.Infrastructure.Interfaces.Device;
using WeR.Infrastructure.Interfaces.Panel;
using WeR.Infrastructure.Interfaces.Parsing;
using WeR.Infrastructure.Interfaces.PanelInformation;
using WeR.Infrastructure.Interfaces.TimeZone;
using WeR.Infrastructure.Logging;
using WeR.Infrastructure.Logging.Entites;
using static WeR.Infrastructure.Enums.AdlEventModel.DeviceTypeExtention;

namespace BL.PanelDetections.ParsingMessageConsumer;

/// <summary>
/// Each instance resolves its logger collaborators and data managers from IocManager when it is
/// constructed, so the container must be configured before an instance is created. The two compiled
/// patterns are static and shared by every instance.
/// </summary>
public class ParseV1Alerts : Parse<IAlertMsg>
{
    /// <summary>
    /// Fixed-width header: "EHCP", 3 hex length chars, 2-digit device type, model and protocol
    /// version, 3 hex counter chars, 1 ack digit, 8-digit account, 3 hex UTC-offset chars, 12-digit
    /// yyMMddHHmmss time, one protocol letter, then '#' and a single status character. The leading
    /// ^ means a frame with any text before "EHCP" does not match.
    /// </summary>
    private const string pattern =
        @"^EHCP(?<messageLength>[0-9A-F]{3})(?<deviceType>\d{2})(?<model>\d{2})(?<protocolVersion>\d{2})(?<messageCounter>[0-9A-F]{3})(?<Ack>\d{1})(?<account>\d{8})(?<offsetFromUTC>[0-9A-F]{3})(?<datetime>\d{12})(?<typeOfProtocol>[E|Z|P|R])#(?<DualCommStatus>\w{1})";

    /// <summary>
    /// Body layout used by the newer parser: a '#', 12 skipped chars, a family letter, a 2-char
    /// device type, 6 skipped chars, an additional-data char, a 3-char event code, and data made of
    /// word characters and commas, closed by '!'. The legacy branches in ParseBytes cut the same
    /// positions by hand.
    /// </summary>
    private const string EventMessagePattern =
        @"#(?<Skip1>\w{12})(?<EventFamilyType>\w{1})(?<DeviceTypeString>\w{2})(?<Skip2>\w{6})(?<EventTypeAdditionalData>\w{1})(?<EventType>\w{3})(?<EventData>(\w|,)*)!";

    /// <summary>
    /// Assigned only in the static constructor; the header pattern is applied to every frame in
    /// ParseBytes.
    /// </summary>
    private static Regex eventHeaderRegularExpression;
    /// <summary>
    /// Used only by TryParseMessage, to decide whether the newer factory-based parser gets the
    /// body.
    /// </summary>
    private static Regex eventBodyRegularExpression;

    /// <summary>
    /// The logger is registered under the generic Parser type rather than this class, with the
    /// alert-consume logical unit.
    /// </summary>
    private readonly Logger _logger = new(typeof(Parser), WeRLogicalUnit.SvcParser_AlertConsume);
    /// <summary>
    /// The factory that TryParseMessage calls; a null result from it sends parsing down the legacy
    /// offset-based branches.
    /// </summary>
    private readonly IEventMessageParserFactory _eventMessageParserFactory = IocManager.Instance.Resolve<IEventMessageParserFactory>();
    /// <summary>
    /// Converts the header's hex offset and panel-local time into the four time values stored on
    /// the message.
    /// </summary>
    private readonly ITimeZoneEventHandler _timeZoneEventHandler = IocManager.Instance.Resolve<ITimeZoneEventHandler>();
    /// <summary>
    /// Used twice: once to look up device identifier and activity type attributes, and once by
    /// OverrideDeviceTypeIfNeeded.
    /// </summary>
    private readonly IDevicesDataManagerAdl _devicesDataManagerAdl = IocManager.Instance.Resolve<IDevicesDataManagerAdl>();

    /// <summary>
    /// Maps the alarm type read by VoicePanicAlarm to an event in the APD branch. That branch uses
    /// the indexer, so any alarm type other than 0 to 3 throws KeyNotFoundException and aborts the
    /// whole parse.
    /// </summary>
    private static readonly Dictionary<int, EHCP_EVENT> _mapVoicePanicAlarmTypeToEHCP_EVENT = new Dictionary<int, EHCP_EVENT>
    {
        [0] = EHCP_EVENT.VOICE_PANIC_ALARM_TRIGGERED,
        [1] = EHCP_EVENT.VOICE_PANIC_ALARM_PANIC_CANCELED_BY_PASSCODE,
        [2] = EHCP_EVENT.VOICE_PANIC_ALARM_PRESS_TO_SPEAK_STARTED,
        [3] = EHCP_EVENT.VOICE_PANIC_ALARM_PRESS_TO_SPEAK_TIMEOUT
    };

    /// <summary>
    /// Runs once before the type is first used, so every instance shares the same two Regex objects
    /// instead of building them per call.
    /// </summary>
    static ParseV1Alerts()
    {
        eventHeaderRegularExpression = new Regex(pattern); eventBodyRegularExpression = new Regex(EventMessagePattern);
    }

    /// <summary>
    /// Throws ArgumentException when the header does not match. Nothing in the method catches
    /// exceptions, so bad numeric fields or a body that is too short surface as FormatException or
    /// ArgumentOutOfRangeException from int.Parse and Substring. Returns the same AlertMsg it
    /// assigns to messageRecord, except on the two early-return paths.
    /// </summary>
    public override IAlertMsg ParseBytes(byte[] allBytes)
    {

        // Encoding.ASCII replaces every byte above 127 with '?', so such bytes can never satisfy
        // the digit, hex or word classes that the patterns require at fixed positions.
        string messageString = System.Text.Encoding.ASCII.GetString(allBytes);//Get total message including instellation parameters 
        if (_logger.DefaultLoggerDebugMode)
        {
            _logger.Debug($"Original message: {messageString}");
        }

        // A failed match is logged as a warning and then thrown, so the caller sees the frame as
        // rejected rather than as an UNKNOWN event.
        Match matches = eventHeaderRegularExpression.Match(messageString);
        if (!matches.Success)
        {
            _logger.Warn(nameof(ParseBytes), @"----> NOT V1 Event format! ignoring data..");
            throw new ArgumentException(@"Error parsing message header");
        }

        AlertMsg eventMsg = new AlertMsg();
        // Every parse gets a fresh GUID, so two identical frames still produce distinct raw ids.
        eventMsg.AlertRawId = Guid.NewGuid();
        eventMsg.OriginalMessage = messageString;
        eventMsg.EventType = EVENT_TYPE.Message;
        // The two decimal digits are cast straight to PanelDeviceTypes; a value with no enum
        // member is kept as a bare number.
        eventMsg.PanelDeviceType = (PanelDeviceTypes)int.Parse(matches.Groups["deviceType"].Value);
        eventMsg.model = int.Parse(matches.Groups["model"].Value);
        eventMsg.protocolVersion = int.Parse(matches.Groups["protocolVersion"].Value);
        // The counter is hexadecimal, e.g. "01A" gives 26, while model and protocol version above
        // are decimal.
        eventMsg.MessageCounter = Convert.ToInt32(matches.Groups["messageCounter"].Value, 16);
        eventMsg.TypeOfProtocol = ParseTypes.GetTranslateTypeOfProtocol(matches.Groups["typeOfProtocol"].Value);
        // Only the digit '1' counts as acknowledged; every other digit yields false.
        eventMsg.IsAckOk = int.Parse(matches.Groups["Ack"].Value) == 1;
        eventMsg.panelAccount = matches.Groups["account"].Value;
        if (_logger.DefaultLoggerDebugMode)
        {
            _logger.Debug($"Acc:{eventMsg.panelAccount}");
        }

        //Parse TimeZone Data
        var offsetFromUtc = _timeZoneEventHandler.GetDateTimeOffset(matches.Groups["offsetFromUTC"].Value);
        // The parsed offset is kept on the message and is also passed with the panel-local time to
        // HandleEventTimeZone.
        eventMsg.OffsetFromUtc = offsetFromUtc;

        // The regex only guarantees 12 digits, so a value that is not a real date or time, such as
        // month 13 or hour 25, makes ParseExact throw FormatException here.
        var timeInfo = _timeZoneEventHandler.HandleEventTimeZone(
            offsetFromUtc,
            DateTime.ParseExact(matches.Groups["datetime"].Value, "yyMMddHHmmss", CultureInfo.InvariantCulture));

        eventMsg.PanelUtcTime = timeInfo.PanelUtcTime;
        eventMsg.PanelTime = timeInfo.PanelTime;
        eventMsg.ServerUtcTime = timeInfo.ServerUtcTime;
        eventMsg.ServerTime = timeInfo.ServerTime;
        // CreateDate is the panel-local time. The ALA branch later uses it to look up the
        // low-activity grade.
        eventMsg.CreateDate = timeInfo.PanelTime;

        // This default message with ehcpEvent UNKNOWN and device number 0 means SpecificEvent is
        // never null after this point. If no group code matches, this object survives, and both
        // the device-identifier block and the UNKNOWN check read it.
        eventMsg.SpecificEvent = new EHCP_EVENT_MESSAGE();
        eventMsg.SpecificEvent.deviceNumber = 0; //mandatory field, set it to 0 as default
        eventMsg.SpecificEvent.ehcpEvent = EHCP_EVENT.UNKNOWN;

        string dualCommunicationStatus = matches.Groups["DualCommStatus"].Value;
        // The status character is the single character that follows the header's '#'.
        eventMsg.DualCommunicationStatusType = ParseTypes.GetDualCommunicationStatusType(dualCommunicationStatus);


        // An acknowledgement carries no event body. Returning here skips body parsing,
        // OverrideDeviceTypeIfNeeded and the messageRecord assignment.
        if (eventMsg.TypeOfProtocol == PROTOCOL_TYPE.EHCP_ACK)
        {
            _logger.Debug($"Event=EHCP_ACK, OK={eventMsg.IsAckOk}");
            _logger.Debug(@"<<<----------------------------------------------");
            return eventMsg;
        }

        // A retry is dropped only when ParserDbCls finds an event with the same account, panel UTC
        // time and full message text. Otherwise it falls through and is parsed like a first
        // transmission. The duplicate return also skips messageRecord.
        if (eventMsg.TypeOfProtocol == PROTOCOL_TYPE.EHCP_RETRY)
        {
            _logger.Debug($"Event=EHCP_RETRY, Message={messageString}");
            _logger.Debug(@"<<<----------------------------------------------");
            if (new ParserDbCls(false).IsEventAlreadyExists(eventMsg.panelAccount, eventMsg.PanelUtcTime, messageString))
            {
                _logger.Info("", $"Event already exists in DB: {messageString}");
                return eventMsg;
            }
        }

        // The header pattern is anchored with ^, so matches.Index is 0 and this yields the whole
        // frame, header included. Both parsers therefore find the body by its '#' rather than by a
        // known offset.
        string specificEventString = System.Text.Encoding.ASCII.GetString(allBytes, matches.Index, allBytes.Length - matches.Index);

        // The newer parser has priority. When it succeeds, only its SpecificEvent and DeviceType
        // are copied, and the header fields and times set above stay as they are.
        var messageFromNewParser = TryParseMessage(specificEventString, timeInfo);
        if (messageFromNewParser != null)
        {
            eventMsg.SpecificEvent = messageFromNewParser.SpecificEvent;
            eventMsg.DeviceType = messageFromNewParser.DeviceType;
        }
        else
        {
            // Cuts after the first '#', which is the one before the dual-communication status,
            // then drops 11 more characters. After this, index 0 is the last of the body pattern's
            // 12 skipped characters, index 1 is the family letter and indexes 2-3 are the device
            // type code.
            specificEventString = specificEventString.Substring(specificEventString.IndexOf("#") + 1);//message starts with #
            specificEventString = specificEventString.Substring(11);//skip to '#'

            // Only the family letters 'S', 'T' and 'A' change the event type; any other letter
            // keeps Message.
            switch (specificEventString[1])
            {
                case 'S':
                    eventMsg.EventType = EVENT_TYPE.Status;
                    break;
                case 'T':
                    eventMsg.EventType = EVENT_TYPE.Tamper;
                    break;
                case 'A':
                    eventMsg.EventType = EVENT_TYPE.Alarm;
                    break;
                default:
                    eventMsg.EventType = EVENT_TYPE.Message;
                    break;
            }

            // The raw two-character code is also kept as text because the SRS branch uses the code
            // itself, not the mapped DEVICE_TYPE.
            string deviceTypeStr = specificEventString.Substring(2, 2);
            var deviceType = ParseTypes.GetDeviceType(deviceTypeStr);
            eventMsg.DeviceType = deviceType;

            // Drops the device type and the 6 skipped characters. From here, index 0 is the
            // additional-data character, which branches test as 'A' (start) versus anything else
            // (end); indexes 1-3 hold the group code; and every branch's field offsets count from
            // this cut, so data starts at index 4.
            specificEventString = specificEventString.Substring(10);

            string eventGroupTypeString = specificEventString.Substring(1, 3);

            // The group checks are separate if statements rather than else-if, but the codes they
            // compare are all different, so at most one branch replaces SpecificEvent.
            if (eventGroupTypeString.CompareTo("ART") == 0)
            {
                EHCP_EVENT_RULES_ALERT message = new EHCP_EVENT_RULES_ALERT();
                // ART fields: start quarter-hour at 4-5, end quarter-hour at 6-7, rule type at
                // 8-9, index 10 not read, device number at 11-13, activity type at 14-15, and
                // expected and actual counts at 16-19 and 20-23 as hex, e.g. "001E" gives 30.
                message.RuleType = (ActivityRuleTypes)int.Parse(specificEventString.Substring(8, 2));
                message.ActivityPeriodStartTime = GetTime(int.Parse(specificEventString.Substring(4, 2)));
                message.ActivityPeriodEndTime = GetTime(int.Parse(specificEventString.Substring(6, 2)));

                message.deviceNumber = int.Parse(specificEventString.Substring(11, 3));
                message.ActivityType = (ActivityType)int.Parse(specificEventString.Substring(14,2));
                message.ExpectedValue = Int32.Parse(specificEventString.Substring(16, 4), System.Globalization.NumberStyles.HexNumber);
                message.ActualValue = Int32.Parse(specificEventString.Substring(20, 4), System.Globalization.NumberStyles.HexNumber);
                // The event depends on both the rule type and the actual count. Because that count
                // comes from four hex digits, it is always between 0 and 65535.
                message.ehcpEvent = SetEventTypeForActivityRuleAlert(message.RuleType, message.ActualValue);

                // ART PANEL SW   Version 1.2.0 or higher supports rule type
                if (specificEventString.Substring(0, specificEventString.IndexOf('!')).Length > 24)
                {
                    // RuleId sits at 24-26 and is read only when the text before '!' is longer
                    // than 24 characters. The IndexOf lookup above needs a '!' in the string:
                    // without one it returns -1 and Substring throws.
                    message.RuleId = Int32.Parse(specificEventString.Substring(24, 3), System.Globalization.NumberStyles.Number);
                }

                eventMsg.SpecificEvent = message;
                _logger.Info("",
                    $"Event={message.ehcpEvent}, ActivityPeriodStartTime={message.ActivityPeriodStartTime}, ActivityPeriodEndTime={message.ActivityPeriodEndTime}, ActivityType = {message.ActivityType},ExpectedValue = {message.ExpectedValue}, ActualValue = {message.ActualValue} ");
            }
            if (eventGroupTypeString.CompareTo("SET") == 0)
            {
                EHCP_EVENT_EXTREME_TEMPERATURE_ALERT message = new EHCP_EVENT_EXTREME_TEMPERATURE_ALERT();
                // Only 'H' (high) and 'F' (frost), combined with 'A' or 'D' at index 0, set an
                // event. Any other combination leaves ehcpEvent at whatever value the new message
                // object starts with. The device number is at 5-7.
                string envoirmentType = specificEventString.Substring(4, 1).ToUpper();
                char eventTypeStatusOrEnd = specificEventString[0]; // 'A' = start, 'D' = end
                message.deviceNumber = Int32.Parse(specificEventString.Substring(5, 3));
                if (envoirmentType == "H" && eventTypeStatusOrEnd == 'A')
                { message.ehcpEvent = EHCP_EVENT.TEMPERATURE_HIGH_STARTED; }
                if (envoirmentType == "H" && eventTypeStatusOrEnd == 'D')
                { message.ehcpEvent = EHCP_EVENT.TEMPERATURE_HIGH_ENDED; }
                if (envoirmentType == "F" && eventTypeStatusOrEnd == 'A')
                { message.ehcpEvent = EHCP_EVENT.TEMPERATURE_FROST_STARTED; }
                if (envoirmentType == "F" && eventTypeStatusOrEnd == 'D')
                { message.ehcpEvent = EHCP_EVENT.TEMPERATURE_FROST_ENDED; }
                // Threshold and measured temperature are three characters each, at 8-10 and 11-13.
                // int.Parse accepts a leading sign there, so "-05" gives -5.
                message.TemperatureThreshold = Int32.Parse(specificEventString.Substring(8, 3));
                message.MeasuredTemperature = Int32.Parse(specificEventString.Substring(11, 3));
                eventMsg.SpecificEvent = message;
                _logger.Info("",
                    $"Event={message.ehcpEvent}, TemperatureThreshold={message.TemperatureThreshold}, MeasuredTemperature={message.MeasuredTemperature} ");
            }
            if (eventGroupTypeString.CompareTo("IDR") == 0)
            {
                EHCP_EVENT_DEVICE_RESET_INFORMATION message = new EHCP_EVENT_DEVICE_RESET_INFORMATION();
                // Uses this class's own GetDeviceType table, not ParseTypes, so codes missing from
                // that table become UNKNOWN.
                message.DeviceType = GetDeviceType(specificEventString.Substring(4, 2));
                message.deviceNumber = int.Parse(specificEventString.Substring(6, 3));
                // The reason code is two hex digits, e.g. "1A" gives 26, cast to
                // RestartReasonCodes. Codes with no case fall to the default and are reported the
                // same way as a user reset.
                message.RestartReasonCode = (RestartReasonCodes)int.Parse(specificEventString.Substring(9, 2), NumberStyles.HexNumber);
                switch (message.RestartReasonCode)
                {
                    case RestartReasonCodes.PowerOnSmokeResetEvent:
                    case RestartReasonCodes.CosDetectorResetEvent:
                        message.ehcpEvent = EHCP_EVENT.DEVICE_RESET_AS_RESPONSE_TO_POWER_ON_SMOKE_RESET_EVENT;
                        break;
                    case RestartReasonCodes.SmokeChamberResetEvent:
                        message.ehcpEvent = EHCP_EVENT.DEVICE_RESET_AS_RESPONSE_TO_SMOKE_CHAMBER_RESET_EVENT;
                        break;
                    case RestartReasonCodes.SmartTestFailResetEvent:
                    case RestartReasonCodes.SmartCosTestFailResetEvent:
                        message.ehcpEvent = EHCP_EVENT.DEVICE_RESET_AS_RESPONSE_TO_SMART_TEST_FAIL_RESET_EVENT;
                        break;
                    case RestartReasonCodes.SmartTestResetEvent:
                        message.ehcpEvent = EHCP_EVENT.DEVICE_RESET_AS_RESPONSE_TO_SMART_TEST_RESET_EVENT;
                        break;
                    case RestartReasonCodes.NormalSmokeClearedEvent:
                        message.ehcpEvent = EHCP_EVENT.DEVICE_RESET_AS_RESPONSE_TO_NORMAL_SMOKE_CLEARED;
                        break;
                    case RestartReasonCodes.UserReset:
                        message.ehcpEvent = EHCP_EVENT.DEVICE_RESET_AS_RESPONSE_TO_USER_RESET;
                        break;
                    default:
                        message.ehcpEvent = EHCP_EVENT.DEVICE_RESET_AS_RESPONSE_TO_USER_RESET;
                        break;
                }
                eventMsg.SpecificEvent = message;
                _logger.Info("",
                    $"Event={message.ehcpEvent}, DeivType={message.DeviceType}, RestartReasonCode={message.RestartReasonCode} ");
            }

            if (eventGroupTypeString.CompareTo("TLB") == 0)
            {
                EHCP_EVENT_LOW_BATTERY message = new EHCP_EVENT_LOW_BATTERY();
                // Only 'A' marks the start of low battery; every other character is read as its
                // end.
                if (specificEventString[0] == 'A')
                { message.ehcpEvent = EHCP_EVENT.LOW_BATTERY_START; }
                else
                { message.ehcpEvent = EHCP_EVENT.LOW_BATTERY_END; }
                // Device number at 4-6 and battery percentage at 7-9, both decimal.
                message.deviceNumber = Int32.Parse(specificEventString.Substring(4, 3));
                message.batteryLevelPercentage = Int32.Parse(specificEventString.Substring(7, 3));
                eventMsg.SpecificEvent = message;
                _logger.Info("",
                    $"Event={message.ehcpEvent}, deviceNumber={message.deviceNumber}, batteryPercentage={message.batteryLevelPercentage}, panel account Id = {eventMsg.panelAccount}");
            }
            if (eventGroupTypeString.CompareTo("IVR") == 0 || eventGroupTypeString.CompareTo("IVS") == 0)
            {
                EHCP_EVENT_RELEASE_INFORMATION message = new EHCP_EVENT_RELEASE_INFORMATION();
                var tempDeviceTypeString = specificEventString.Substring(4, 2);//67-68
                // Device type and attribute type are both derived from the same two characters,
                // through the local GetDeviceType and GetRecordAttributeType tables.
                message.deviceType = GetDeviceType(tempDeviceTypeString);
                message.AttributeType = GetRecordAttributeType(tempDeviceTypeString);
                message.deviceNumber = Int32.Parse(specificEventString.Substring(6, 2));//65-66
                // A '2' at index 8 marks cellular version information; any other character yields
                // a plain release-info event. The version fields that follow are parsed the same
                // way in both cases.
                var isAdditionalPanelVersionInfo = specificEventString.Substring(8,1) == "2" ? true : false;
                message.ehcpEvent = isAdditionalPanelVersionInfo ? EHCP_EVENT.PANEL_CELLULAR_VERSION_INFORMATION : EHCP_EVENT.RELEASE_INFO;
                message.majorSoftwareVersion = int.Parse(specificEventString.Substring(9, 2));//69,70
                message.minorSoftwareVersion = int.Parse(specificEventString.Substring(11, 2));//71,72
                message.microSoftwareVersion = int.Parse(specificEventString.Substring(13, 1));//73
                message.BuildVersion = int.Parse(specificEventString.Substring(14, 3));//74~76
                // Resolved from the container for each IVR or IVS message, not held as a field.
                var deviceAttributeHandler = IocManager.Instance.Resolve<IDeviceAttributeHandler>();
                message.SubVersion = deviceAttributeHandler.ParseDeviceAttributeSubversionValue(specificEventString.Substring(17, 2));//77~78
                message.SubBuildVersion = int.Parse(specificEventString.Substring(19, 3));//79~80
                
                // The four voice-file fields at 22-27 are read only when the string is longer than
                // 23 characters; shorter strings leave those properties at their defaults.
                if(specificEventString.Length > 23)
                {
                    message.StructureOfVoiceFile = deviceAttributeHandler.
                        ParseAttributeHexdecimalValue(specificEventString.Substring(22, 1), 1, 16);//81
                    message.PhraseVersion = deviceAttributeHandler.
                        ParseAttributeHexdecimalValue(specificEventString.Substring(23, 2), 2, 256);//82~83
                    message.LanguageCode = deviceAttributeHandler.
                        ParseAttributeHexdecimalValue(specificEventString.Substring(25, 2), 2, 256);//84~85
                    message.Recording = deviceAttributeHandler.
                        ParseAttributeHexdecimalValue(specificEventString.Substring(27, 1), 1, 16);//86
                }

                int batchId = 0;
                // The batch id needs at least 36 characters for 8 hex digits at 28-35. If TryParse
                // fails, BatchIdentifier keeps its prior value.
                if (specificEventString.Length >= 36 && Int32.TryParse(specificEventString.Substring(28, 8), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out batchId))//87~94
                {
                    message.BatchIdentifier = batchId;
                }
                
                eventMsg.SpecificEvent = message;
                _logger.Info(
                    $"Event={message.ehcpEvent}, deviceNumber={message.deviceNumber}, version: {message.majorSoftwareVersion}.{message.minorSoftwareVersion}.{message.microSoftwareVersion}, build: {message.BuildVersion}, sub-version:{message.SubVersion}, sub-build:{message.SubBuildVersion}, Batch Id:{message.BatchIdentifier}");
            }
            if (eventGroupTypeString.CompareTo("TAC") == 0)
            {
                // Minutes since the power failure (4-6) and the device number (7-9) are parsed
                // once and shared by both message kinds below.
                int timeSincePowerFailInMinutes = Int32.Parse(specificEventString.Substring(4, 3));
                int deviceNumber = Int32.Parse(specificEventString.Substring(7, 3));
                string ehcpEventAsString = string.Empty;
                // The peripheral AC message is built only when the mapped type is
                // NEED_V3_TO_IDENTIFY_DEVICE_TYPE. Every other type, SIREN_INDOOR included, gets
                // the panel AC power message. In both cases 'A' at index 0 means the alert starts.
                if (deviceType != DEVICE_TYPE.SIREN_INDOOR &&
                    deviceType == DEVICE_TYPE.NEED_V3_TO_IDENTIFY_DEVICE_TYPE)
                {
                    EHCP_EVENT_PERIPHERAL_AC_POWER_FAIL message = new EHCP_EVENT_PERIPHERAL_AC_POWER_FAIL();
                    if (specificEventString[0] == 'A')
                    { message.ehcpEvent = EHCP_EVENT.PANEL_POWER_AC_PERIPHERAL_OUT_OF_RETURN_ALERT; }
                    else
                    { message.ehcpEvent = EHCP_EVENT.PANEL_POWER_AC_PERIPHERAL_RETURN_TO_NORMAL; }
                    message.timeSincePowerFailInMinutes = timeSincePowerFailInMinutes;
                    message.deviceNumber = deviceNumber;
                    eventMsg.SpecificEvent = message;
                    // The event name is kept as a string so the shared log line below can report
                    // it for either message type.
                    ehcpEventAsString = message.ehcpEvent.ToString();
                }
                else
                {
                    EHCP_EVENT_PANEL_AC_POWER_FAIL message = new EHCP_EVENT_PANEL_AC_POWER_FAIL();
                    if (specificEventString[0] == 'A')
                    { message.ehcpEvent = EHCP_EVENT.PANEL_POWER_FAIL_V3_ALERT; }
                    else
                    { message.ehcpEvent = EHCP_EVENT.PANEL_RESTORED_AC_POWER; }
                    message.timeSincePowerFailInMinutes = timeSincePowerFailInMinutes;
                    message.deviceNumber = deviceNumber;
                    eventMsg.SpecificEvent = message;
                    ehcpEventAsString = message.ehcpEvent.ToString();
                }
                _logger.Info("",
                    $"Event={ehcpEventAsString}, timeSincePowerFailInMinutes={timeSincePowerFailInMinutes}, deviceNumber={deviceNumber}, panel account Id = {eventMsg.panelAccount}");
            }
            if (eventGroupTypeString.CompareTo("TSR") == 0)
            {
                EHCP_EVENT_SUPERVISION_LOSS message = new EHCP_EVENT_SUPERVISION_LOSS();
                if (specificEventString[0] == 'A')
                { message.ehcpEvent = EHCP_EVENT.SUPERVISION_START; }
                else
                { message.ehcpEvent = EHCP_EVENT.SUPERVISION_END; }
                // Device number at 4-6 and radio signal percentage at 7-9; any character other
                // than 'A' at index 0 ends supervision loss.
                message.deviceNumber = Int32.Parse(specificEventString.Substring(4, 3));
                message.rssRadioPercentage = Int32.Parse(specificEventString.Substring(7, 3));
                eventMsg.SpecificEvent = message;
                _logger.Info("",
                    $"Event={message.ehcpEvent}, deviceNumber={message.deviceNumber}, rssRadioPercentage={message.rssRadioPercentage}, panel account Id = {eventMsg.panelAccount}");
            }
            if (eventGroupTypeString.CompareTo("TTR") == 0)
            {
                EHCP_EVENT_TAMPER message = new EHCP_EVENT_TAMPER();
                // Assigned before the event is set, so the ehcpEvent writes through
                // eventMsg.SpecificEvent land on this same object.
                eventMsg.SpecificEvent = message;

                if (specificEventString[0] == 'A')
                { eventMsg.SpecificEvent.ehcpEvent = EHCP_EVENT.TAMPER_DETECTED_ALERT; }
                else
                { eventMsg.SpecificEvent.ehcpEvent = EHCP_EVENT.TAMPER_DETECTED_END; }

                // Tamper identification is one digit at 4, device number at 5-7 and radio signal
                // percentage at 8-10; the TTT branch below reads the same layout.
                message.tamperIdentification = int.Parse(specificEventString.Substring(4, 1));
                message.deviceNumber = Int32.Parse(specificEventString.Substring(5, 3));
                message.rssRadioPercentage = Int32.Parse(specificEventString.Substring(8, 3));

                _logger.Info(
                    "",
                    $"Event={message.ehcpEvent}, deviceNumber={message.deviceNumber}, rssRadioPercentage={message.rssRadioPercentage}, tamperIdentification={message.tamperIdentification}, Panel account Id = {eventMsg.panelAccount}");
            }
            if (eventGroupTypeString.CompareTo("TTT") == 0)
            {
                EHCP_EVENT_TAMPER message = new EHCP_EVENT_TAMPER();
                eventMsg.SpecificEvent = message;

                if (specificEventString[0] == 'A')
                { eventMsg.SpecificEvent.ehcpEvent = EHCP_EVENT.TAMPER_DETECTED_ALERT; }
                else
                { eventMsg.SpecificEvent.ehcpEvent = EHCP_EVENT.TAMPER_DETECTED_END; }

                message.tamperIdentification = int.Parse(specificEventString.Substring(4, 1));
                message.deviceNumber = Int32.Parse(specificEventString.Substring(5, 3));
                message.rssRadioPercentage = Int32.Parse(specificEventString.Substring(8, 3));
                // TTT adds an 8-hex-digit sequence at 11-18, parsed into a long so it cannot
                // overflow, and it keeps the full frame text on the message.
                var sequenceString = specificEventString.Substring(11, 8);
                message.sequence =  Int64.Parse(sequenceString, System.Globalization.NumberStyles.HexNumber);
                message.originalMessage = messageString;

                _logger.Info(
                    "",
                    $"Event={message.ehcpEvent}, deviceNumber={message.deviceNumber}, rssRadioPercentage={message.rssRadioPercentage}, tamperIdentification={message.tamperIdentification}, sequence={message.sequence} , Panel account Id = {eventMsg.panelAccount}");
            }
            if (eventGroupTypeString.CompareTo("TFC") == 0)
            {
                EHCP_EVENT_COMMUNICATION_FAULT message = new EHCP_EVENT_COMMUNICATION_FAULT();
                message.ehcpEvent = EHCP_EVENT.FAULTY_COMMUNICATION;
                message.transmitionType = specificEventString.Substring(4, 1);
                // Minutes since the failure are five decimal digits at 5-9; the transmission type
                // is the single character at 4.
                message.timeSinceFailureDetectedMinutes = Int32.Parse(specificEventString.Substring(5, 5));
                eventMsg.SpecificEvent = message;
                _logger.Info("",
                    $"Event={message.ehcpEvent}, transmitionType={message.transmitionType}, timeSinceFailureDetectedMinutes={message.timeSinceFailureDetectedMinutes}, panel account Id ={eventMsg.panelAccount}");
                // The event is logged as FAULTY_COMMUNICATION first and only then reset to UNKNOWN
                // for any transmission type other than "S". That reset also triggers the
                // unknown-message debug log near the end of the method.
                if(message.transmitionType != "S")
                    message.ehcpEvent = EHCP_EVENT.UNKNOWN;
            }
            if (eventGroupTypeString.CompareTo("SRS") == 0)
            {
                EHCP_EVENT_PERIPHERAL_STATUS_CHANGED message = new EHCP_EVENT_PERIPHERAL_STATUS_CHANGED();
                eventMsg.SpecificEvent = message;
                var isAlertMessage = specificEventString[0] == 'A' ? true : false;
                // The arming kind comes from the raw device-type code: "FR" means home, "WR" away
                // and "GR" partial. 'A' at index 0 means armed and anything else disarmed; any
                // other code gives UNKNOWN.
                switch (deviceTypeStr)
                {
                    case "FR":
                        eventMsg.SpecificEvent.ehcpEvent = isAlertMessage ? EHCP_EVENT.HOME_ARMED : EHCP_EVENT.HOME_DISARMED;
                        break;
                    case "WR":
                        eventMsg.SpecificEvent.ehcpEvent = isAlertMessage ? EHCP_EVENT.AWAY_ARMED : EHCP_EVENT.AWAY_DISARMED;
                        break;
                    case "GR":
                        eventMsg.SpecificEvent.ehcpEvent = isAlertMessage ? EHCP_EVENT.PARTIAL_ARMED : EHCP_EVENT.PARTIAL_UNARMED;
                        break;
                    default:
                        eventMsg.SpecificEvent.ehcpEvent = EHCP_EVENT.UNKNOWN;
                        break;
                }
                // Arming type character at 4, device number at 5-7 and RSSI percentage at 8-10;
                // these are read whatever the code was.
                message.armingType = specificEventString.Substring(4, 1);
                message.deviceNumber = Int32.Parse(specificEventString.Substring(5, 3));
                message.rssiRadioLevelPercentage = Int32.Parse(specificEventString.Substring(8, 3));
                _logger.Info("",
                    $"Event={message.ehcpEvent}, armingType={message.armingType}, deviceNumber={message.deviceNumber}, rssiRadioLevelPercentage={message.rssiRadioLevelPercentage}, panel account Id = {eventMsg.panelAccount}");
            }
            if (eventGroupTypeString.CompareTo("IP0") == 0)
            {
                EHCP_EVENT_PRODUCTION_INFORMATION message = new EHCP_EVENT_PRODUCTION_INFORMATION();
                // Production record layout: serial number as text at 4-11, PCB revision at 12-13
                // in hex, BOM at 14, support flags at 15-16 in hex, radio frequency at 17-24 in
                // hex, production line at 25-26 in hex, and week at 27-28 in decimal.
                message.SerialNumber = specificEventString.Substring(4, 8);
                message.PcbRevision = Int32.Parse(specificEventString.Substring(12, 2), System.Globalization.NumberStyles.HexNumber);
                message.BomRevision = specificEventString.Substring(14, 1);
                message.SupportIndication = (SupportIndicators)Int32.Parse(specificEventString.Substring(15, 2), System.Globalization.NumberStyles.HexNumber);

                message.RadioFrequency = Int32.Parse(specificEventString.Substring(17, 8), System.Globalization.NumberStyles.HexNumber);
                message.ProductionLine = Int32.Parse(specificEventString.Substring(25, 2), System.Globalization.NumberStyles.HexNumber);
                message.ProductionWeek = Int32.Parse(specificEventString.Substring(27, 2));

                message.ehcpEvent = EHCP_EVENT.INSTALLATION_TOOL_PRODUCTION_INFORMATION;
                int tempProductionYearInformation = Int32.Parse(specificEventString.Substring(29, 2));
                // The year is built as text: the current century digits followed by the parsed
                // two-digit year. For example, century 20 and "23" give "2023", using the server
                // clock at parse time.
                int currentCenturyNumber = (DateTime.Now.Year / 100);
                message.ProductionYear = Int32.Parse($"{currentCenturyNumber}{tempProductionYearInformation}");

                eventMsg.SpecificEvent = message;

                _logger.Info("",
                    $"Event={message.ehcpEvent.ToString()}, deviceNumber={eventMsg.SpecificEvent.deviceNumber}, panel account Id = {eventMsg.panelAccount}");
            }
            if (eventGroupTypeString.CompareTo("UPR") == 0)
            {

                // The panic type is the single digit at 4, cast straight to PanicType; device
                // number is at 5-7 and radio signal at 8-10.
                EHCP_EVENT_PANIC_ALARM message = new EHCP_EVENT_PANIC_ALARM
                {
                    alertPanicType = (PanicType)int.Parse(specificEventString.Substring(4, 1)) //panel return panic type as first char
                    , deviceNumber = int.Parse(specificEventString.Substring(5, 3)),
                    rssRadioPercentage = int.Parse(specificEventString.Substring(8, 3)),
                    ehcpEvent = EHCP_EVENT.PANIC_ALARM

                };
                eventMsg.SpecificEvent = message;
                
                _logger.Info("",
                    $"Event={message.ehcpEvent.ToString()}, deviceNumber={eventMsg.SpecificEvent.deviceNumber}, panel account Id = {eventMsg.panelAccount}");


            }
            if (eventGroupTypeString.CompareTo("ALD") == 0)
            {
                EHCP_EVENT_SIGNAL_DURATION_LIMITATION_EXCEEDED message = new EHCP_EVENT_SIGNAL_DURATION_LIMITATION_EXCEEDED();
                eventMsg.SpecificEvent = message;
                // The contact state at index 14 picks the event: 1 means activity exceeded,
                // anything else means missing activity.
                message.magneicContactState = int.Parse(specificEventString.Substring(14, 1));

                if (message.magneicContactState == 1)
                {
                    eventMsg.SpecificEvent.ehcpEvent = EHCP_EVENT.ACTIVITY_EXCEEDED_ALERT;
                }
                else
                {
                    eventMsg.SpecificEvent.ehcpEvent = EHCP_EVENT.MISSING_ACTIVITY_ALERT;
                }

                // Start and end are quarter-hour counts formatted by GetTime. Duration is three
                // digits at 8-10, device number at 11-13 and activity type at 15-16.
                message.activiyPeriodStartTimeMinutes = GetTime(int.Parse(specificEventString.Substring(4, 2)));
                message.activiyPeriodEndTimeMinutes = GetTime(int.Parse(specificEventString.Substring(6, 2)));
                message.durationMinutes = int.Parse(specificEventString.Substring(8, 3));
                message.deviceNumber = int.Parse(specificEventString.Substring(11, 3));
                message.magneicContactState = int.Parse(specificEventString.Substring(14, 1));
                message.activityType = (ActivityType)int.Parse(specificEventString.Substring(15,2));

                // ALD PANEL SW   Version 1.2.0 or higher supports rule type
                if (specificEventString.Substring(0, specificEventString.IndexOf('!')).Length > 17)
                {
                    // RuleId at 17-19 is read only when the text before '!' is longer than 17
                    // characters; as in ART, a '!' must be present.
                    message.RuleId = Int32.Parse(specificEventString.Substring(17, 3), System.Globalization.NumberStyles.Number);
                }

                _logger.Info("", $"Event={message.ehcpEvent}, activiyPeriodStartTimeMinutes={message.activiyPeriodStartTimeMinutes}, activiyPeriodEndTimeMinutes={message.activiyPeriodEndTimeMinutes}, durationMinutes={message.durationMinutes }, deviceNumber={message.deviceNumber}, magneicContactState={message.magneicContactState}, activityType={message.activityType}, panel account Id = {eventMsg.panelAccount}");
            }



            if (eventGroupTypeString.CompareTo("ALA") == 0)
            {
                // determine message length in rules BL.PanelDetections.Alert.EHCP_EVENT_LOW_ACTIVITY_ONE_RULE
                // 9 is one rule length + 5 chars from the beginning before rules (cmd + time + rule counter)
                int numberOfLowActivityRules = (specificEventString.Length - 9 - 5) / 9;
                
                // Worked through the formula above: a 32-character string gives (32 - 14) / 9 = 2
                // rules, and a 22-character one gives 0. In that case the default UNKNOWN message
                // stays and only an error is logged.
                if (0 == numberOfLowActivityRules)
                {
                    _logger.ErrorWithoutException("", "Invalid low-activity alert - Bypass was performed , as workaround");
                    eventMsg.SpecificEvent.ehcpEvent = EHCP_EVENT.UNKNOWN;
                }
                else
                {
                    // The fixed array limits parsing to 20 rules whatever the string length; any
                    // rules after the twentieth are ignored.
                    EHCP_EVENT_LOW_ACTIVITY_ONE_RULE[] rules = new EHCP_EVENT_LOW_ACTIVITY_ONE_RULE[20];//limit to 20 rules
                    EHCP_EVENT_LOW_ACTIVITY_ALERT message = new EHCP_EVENT_LOW_ACTIVITY_ALERT();
                    eventMsg.SpecificEvent = message;

                    eventMsg.SpecificEvent.ehcpEvent = EHCP_EVENT.LOW_ACTIVITY_ALERT;
                    // The last-event flag is the digit at 4. Start and end at 5-6 and 7-8 are
                    // quarter-hour counts turned into plain minutes, e.g. "34" gives 510, unlike
                    // the clock strings GetTime produces.
                    message.isLastEvent = int.Parse(specificEventString.Substring(4, 1)) == 1;
                    message.activiyPeriodStartTimeMinutes = int.Parse(specificEventString.Substring(5, 2)) * 15;
                    message.activiyPeriodEndTimeMinutes = int.Parse(specificEventString.Substring(7, 2)) * 15;

                    List<ActvtReportRules> lstActvtReportRules; // CB activity report rules to grade
                    // The grade is looked up for the panel and the panel time of the alert
                    // (CreateDate).
                    var lowActivtyAlertGrades = new AlertInfoCls().GetAlertInfo(eventMsg.PanelId, eventMsg.CreateDate, out lstActvtReportRules);

                    // The grade comes from the lookup by eventMsg.PanelId and CreateDate, taking
                    // whatever PanelId holds at this point of the parse.
                    message.Grade = lowActivtyAlertGrades.dTtlGrade;

                    // Rules begin at index 9: the additional-data character and group code take 4
                    // characters, then the flag 1, start 2 and end 2.
                    int messageCounter = 9;
                    int i = 0;

                    string strRules = "";

                    for (i = 0; i < numberOfLowActivityRules && i < rules.Length; i++)
                    {
                        rules[i] = new EHCP_EVENT_LOW_ACTIVITY_ONE_RULE();
                        // Each 9-character rule holds activity type (2 decimal), group (1), device
                        // number (2 decimal), then expected and actual detections as 2 hex digits
                        // each, e.g. "0A" gives 10.
                        rules[i].activityType = (ActivityType)int.Parse(specificEventString.Substring(messageCounter, 2));
                        rules[i].groupId = int.Parse(specificEventString.Substring(messageCounter + 2, 1));
                        rules[i].deviceNumber = Int32.Parse(specificEventString.Substring(messageCounter + 3, 2));
                        rules[i].numberOfExpectedDetections = Convert.ToInt32(specificEventString.Substring(messageCounter + 5, 2), 16);
                        rules[i].actualNumberOfDetections = Convert.ToInt32(specificEventString.Substring(messageCounter + 7, 2), 16);
                        messageCounter = messageCounter + 9;
                        strRules += string.Format("\n\t***{0}) groupId={1}, deviceNumber={2}, activityType={3}, numberOfExpectedDetections={4}, actualNumberOfDetections={5}", i, rules[i].groupId, rules[i].deviceNumber, rules[i].activityType, rules[i].numberOfExpectedDetections, rules[i].actualNumberOfDetections);
                    }

                    // Take(i) trims the fixed array to the rules actually filled, so no null slots
                    // are passed on.
                    message.rules = rules.Take(i).ToArray<IEHCP_EVENT_LOW_ACTIVITY_ONE_RULE>();
                    _logger.Info("", $"Event={message.ehcpEvent}, activiyPeriodStartTimeMinutes={message.activiyPeriodStartTimeMinutes}, activiyPeriodEndTimeMinutes={message.activiyPeriodEndTimeMinutes}, {strRules}, panel account Id = {eventMsg.panelAccount}");
                }
            }
            if (eventGroupTypeString.CompareTo("APF") == 0)
            {
                EHCP_EVENT_POSSIBLE_FALL_ALERT message = new EHCP_EVENT_POSSIBLE_FALL_ALERT();
                eventMsg.SpecificEvent = message;
                eventMsg.SpecificEvent.ehcpEvent = EHCP_EVENT.POSSIBLE_FALL_DETECTED;

                // Same quarter-hour-to-minutes conversion as ALA. Duration is at 8-10, device
                // number at 11-13 and activity type at 14-15.
                message.activiyPeriodStartTimeMinutes = int.Parse(specificEventString.Substring(4, 2)) * 15;
                message.activiyPeriodEndTimeMinutes = int.Parse(specificEventString.Substring(6, 2)) * 15;
                message.durationMinutes = int.Parse(specificEventString.Substring(8, 3));
                message.deviceNumber = int.Parse(specificEventString.Substring(11, 3));
                message.activityType = (ActivityType)int.Parse(specificEventString.Substring(14, 2));

                _logger.Info("", $"Event={message.ehcpEvent}, activiyPeriodStartTimeMinutes={message.activiyPeriodStartTimeMinutes}, activiyPeriodEndTimeMinutes={message.activiyPeriodEndTimeMinutes}, durationMinutes={message.durationMinutes}, deviceNumber={message.deviceNumber}, activityType={message.activityType},panel account Id = {eventMsg.panelAccount}");
            }

            if (eventGroupTypeString.CompareTo("AOC") == 0)
            {
                EHCP_EVENT_OUT_OF_HOME_TIMER_CONFIGURATION_REQUEST message = new EHCP_EVENT_OUT_OF_HOME_TIMER_CONFIGURATION_REQUEST();
                eventMsg.SpecificEvent = message;
                eventMsg.SpecificEvent.ehcpEvent = EHCP_EVENT.OUT_OF_HOME_TIMER_CONFIGURATION_REQUEST;

                // Minutes since the user left home are three digits here; AOH uses four and AOO
                // eight.
                message.timeSinceMonitoredUserleftHomeMinutes = int.Parse(specificEventString.Substring(4, 3));

                _logger.Info("",
                    $"Event={message.ehcpEvent}, timeSinceMonitoredUserleftHomeMinutes={message.timeSinceMonitoredUserleftHomeMinutes}, panel account Id = {eventMsg.panelAccount}");
            }
            if (eventGroupTypeString.CompareTo("AOH") == 0)
            {
                EHCP_EVENT_OUT_OF_HOME_ALERT message = new EHCP_EVENT_OUT_OF_HOME_ALERT();
                eventMsg.SpecificEvent = message;
                if (specificEventString[0] == 'A')
                { eventMsg.SpecificEvent.ehcpEvent = EHCP_EVENT.OUT_OF_HOME_START; }
                else
                { eventMsg.SpecificEvent.ehcpEvent = EHCP_EVENT.OUT_OF_HOME_END; }

                // The four-digit count at 4-7, with 'A' at index 0 marking the start of the
                // out-of-home state.
                message.timeSinceMonitoredUserleftHomeMinutes = int.Parse(specificEventString.Substring(4, 4));
                _logger.Info("",
                    $"Event={message.ehcpEvent}, timeSinceMonitoredUserleftHomeMinutes={message.timeSinceMonitoredUserleftHomeMinutes}, panel account Id = {eventMsg.panelAccount}");
            }
            if (eventGroupTypeString.CompareTo("AOO") == 0) // All Out Of Home V2
            {
                EHCP_EVENT_OUT_OF_HOME_ALERT message = new EHCP_EVENT_OUT_OF_HOME_ALERT();
                eventMsg.SpecificEvent = message;
                if (specificEventString[0] == 'A')
                { eventMsg.SpecificEvent.ehcpEvent = EHCP_EVENT.OUT_OF_HOME_START; }
                else
                { eventMsg.SpecificEvent.ehcpEvent = EHCP_EVENT.OUT_OF_HOME_END; }

                // The eight-digit count at 4-11 is followed by a flag at index 12: '0' gives
                // false, '1' gives true and any other character null.
                message.timeSinceMonitoredUserleftHomeMinutes = int.Parse(specificEventString.Substring(4, 8));
                
                //Special flag for AAOO
                switch(specificEventString[12])
                {
                    case '0':
                        message.IsAAOOEventSent = false;
                        break;
                    case '1':
                        message.IsAAOOEventSent = true;
                        break;
                    default:
                        message.IsAAOOEventSent = null;
                        break;
                }

                _logger.Info("",
                    $"Event={message.ehcpEvent}, timeSinceMonitoredUserleftHomeMinutes={message.timeSinceMonitoredUserleftHomeMinutes}, IsAAOOEventSent={message.IsAAOOEventSent}, panel account Id = {eventMsg.panelAccount}");

            }
            if (eventGroupTypeString.CompareTo("IRS") == 0)
            {
                // The file type is found by matching the Description of FileDownloadTypes against
                // characters 4-5, and an unmatched code throws ArgumentException. Device number is
                // at 6-7 and the result code at 8-9.
                EHCP_EVENT_FILE_DOWNLOAD_RESULT message = new EHCP_EVENT_FILE_DOWNLOAD_RESULT
                {
                    ehcpEvent = EHCP_EVENT.DOWNLOAD_FILE_TO_CONTROL_PANEL_RESULT,
                    fileType = GetValueFromDescription<FileDownloadTypes>(specificEventString.Substring(4, 2)),
                    deviceNumber = int.Parse(specificEventString.Substring(6, 2)),
                    result = (FileDownloadResultCode)int.Parse(specificEventString.Substring(8,2))
                };
                
                //handle the case of CP - cp use 99 as devidenumber

                if(message.deviceNumber == 99)
                {
                    message.deviceNumber = 0;
                }

                // The configuration set id is read from 10-17 as hex, only for configuration files
                // with at least 18 characters.
                if (specificEventString.Length >= 18 && message.fileType == FileDownloadTypes.CONFIGURATION_FILE)
                {
                    message.configurationSetId = Int32.Parse(specificEventString.Substring(10, 8), System.Globalization.NumberStyles.HexNumber);
                }

                // The batch id at 18-25 needs 26 characters and does not depend on the file type;
                // if TryParse fails, the value is left unset.
                if (specificEventString.Length >= 26)
                {
                    int batchId = 0;
                    if (Int32.TryParse(specificEventString.Substring(18, 8), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out batchId))
                    {
                        message.BatchIdentifier = batchId;
                    }
                }


                eventMsg.SpecificEvent = message;
                _logger.Info(nameof(ParseBytes),
                    $"Event={message.ehcpEvent}, fileType={message.fileType} {(message.fileType == FileDownloadTypes.CONFIGURATION_FILE ? ("Configuration File") : ("Other"))}, deviceNumber={message.deviceNumber}, result={message.result} {(message.result == FileDownloadResultCode.INSTALLATION_TOOL_SUCCESS ? ("Success") : ("Other"))}, panel account Id = {eventMsg.panelAccount}, configurationSetId={message.configurationSetId}");
            }
            if (eventGroupTypeString.CompareTo("USM") == 0)
            {
                EHCP_EVENT_RESPONSE_TO_USER_COMMAND message = new EHCP_EVENT_RESPONSE_TO_USER_COMMAND();
                eventMsg.SpecificEvent = message;
                eventMsg.SpecificEvent.ehcpEvent = EHCP_EVENT.USER_COMMAND_REQUEST_RESULT;
                // The command identifier is three hex digits, e.g. "0FF" gives 255; the response
                // code is two decimal digits.
                message.commandidentifier = Convert.ToInt32(specificEventString.Substring(4, 3), 16);
                message.responseCode = Int32.Parse(specificEventString.Substring(7, 2));
                _logger.Info("",
                    $"Event={message.ehcpEvent}, commandidentifier={message.commandidentifier}, responseCode={message.responseCode},panel account Id = {eventMsg.panelAccount}");
            }

            if (eventGroupTypeString == "IT0")
            {
                EHCP_DEVICES_STATUS_INFO message = new EHCP_DEVICES_STATUS_INFO();
                // The whole cut string is handed to DeviceStatusList, whose constructor defines
                // the record layout; this branch only sets the event.
                message.DeviceStatusList = new DeviceStatusList(specificEventString);
                message.ehcpEvent = EHCP_EVENT.RESPONSE_TO_REQUEST_COMM_DEVICES_STATUS;
                eventMsg.SpecificEvent = message;
                _logger.Info("",
                    $"Event={message.ehcpEvent}, devices statuses received={message.DeviceStatusList.Count}");
            }

            if (eventGroupTypeString == "IC0")
            {
                EHCP_CP_STATUS_INFO message = new EHCP_CP_STATUS_INFO();
                // As with IT0, CpStatusLog parses the full cut string itself; the logged IMEI
                // comes from that parse.
                message.CpStatusLog = new CpStatusLog(specificEventString);
                message.ehcpEvent = EHCP_EVENT.RESPONSE_TO_REQUEST_COMM_CP_STATUS;
                eventMsg.SpecificEvent = message;
                _logger.Info("",
                    $"Event={message.ehcpEvent}, control panel comm status received from IMEI ={message.CpStatusLog.IMEI}");
            }

            if (eventGroupTypeString == "IT2")//Dev Test Mode status
            {
                EHCP_DEVICE_DETECTION_TEST_RESULT message = new EHCP_DEVICE_DETECTION_TEST_RESULT();
                // DeviceTestStatusLog receives the same cut string and supplies the DeviceId used
                // in the log.
                message.DeviceStatus = new DeviceTestStatusLog(specificEventString); ;
                message.ehcpEvent = EHCP_EVENT.RESULT_OF_DEVICE_DETECTION_TEST_MODE;
                eventMsg.SpecificEvent = message;
                _logger.Info("", 
                    $"Event={message.ehcpEvent}, device test status received={message.DeviceStatus.DeviceId}");

            }

            if (eventGroupTypeString == "IT1")//Panel Test mode (Install mode) status
            {
                bool activeTests;
                EHCP_PANEL_TEST_MODE_STATUS_RESULT message = new EHCP_PANEL_TEST_MODE_STATUS_RESULT();
                // 'A' at index 0 marks the start of panel install test mode and anything else its
                // end; the same flag is passed into PanelTestStatusLog.
                if (specificEventString[0] == 'A')
                {
                    activeTests = true;
                    message.ehcpEvent = EHCP_EVENT.RESULT_OF_PANEL_INSTALL_TEST_MODE_START;
                }
                else
                {
                    activeTests = false;
                    message.ehcpEvent = EHCP_EVENT.RESULT_OF_PANEL_INSTALL_TEST_MODE_END;
                }
                message.PanelStatus = new PanelTestStatusLog(specificEventString, activeTests); ;
                eventMsg.SpecificEvent = message;
                _logger.Info("", 
                    $"Event={message.ehcpEvent}, panel install test mode status received");
            }

            if (eventGroupTypeString == "APD") //Panic device
            {
                EHCP_VOICE_PANIC_ALARM_RESULT message = new EHCP_VOICE_PANIC_ALARM_RESULT();
                message.VoicePanicAlarm = new VoicePanicAlarm(specificEventString);
                // DeviceNumber is nullable, and null becomes 0. A device number of 0 also skips
                // the device-identifier lookup below.
                message.deviceNumber = message.VoicePanicAlarm.DeviceNumber ?? default;
                message.ehcpEvent = _mapVoicePanicAlarmTypeToEHCP_EVENT[message.VoicePanicAlarm.AlarmType];
                eventMsg.SpecificEvent = message;
                _logger.Info("",
                    $"Event={message.ehcpEvent}, voic panic alarm received");
            }

            if (eventGroupTypeString.CompareTo("TZC") == 0)
            {
                EHCP_EVENT_TIME_ZONE_DATA_CHECK message = new EHCP_EVENT_TIME_ZONE_DATA_CHECK();
                message.ehcpEvent = EHCP_EVENT.TIME_ZONE_CALCULATION_REQUEST;
                message.ProtocolVersion = 0; // not in use

                // "FFFF" means no id. TimezoneId still becomes 65535, but no Olson name is looked
                // up, so OlsonId stays unset.
                string tempTimeZoneId = specificEventString.Substring(4, 4);
                message.TimezoneId = Int32.Parse(tempTimeZoneId, System.Globalization.NumberStyles.HexNumber);
                if (tempTimeZoneId != "FFFF")
                {
                    //Fetch olson id from db
                    var tz = TimeZoneService.GetDataById(message.TimezoneId);
                    message.OlsonId = tz.Name;
                }

                eventMsg.SpecificEvent = message;

                //Log
                _logger.Info("",
                    $"Event={message.ehcpEvent}, OlsonId={message.OlsonId}, TimezoneId={message.TimezoneId}, ProtocolVersion={message.ProtocolVersion}, panel account Id = {eventMsg.panelAccount}");
            }

            if (eventGroupTypeString.CompareTo("TZM") == 0)
            {
                EHCP_EVENT_TIME_ZONE_MISSING message = new EHCP_EVENT_TIME_ZONE_MISSING();
                message.ehcpEvent = EHCP_EVENT.TIME_ZONE_MISSING_DATA;

                eventMsg.SpecificEvent = message;
                _logger.Info("",
                    $"Event={message.ehcpEvent}, panel account Id = {eventMsg.panelAccount}");
            }

            if (eventGroupTypeString.CompareTo("TZE") == 0)
            {
                EHCP_EVENT_TIME_ZONE_CHANGED message = new EHCP_EVENT_TIME_ZONE_CHANGED();
                string tempPreviousTimeZoneId = specificEventString.Substring(4, 4);
                // "FFFF" becomes null for both the previous and new ids, and only ids that have a
                // value are looked up in TimeZoneService.
                message.PreviousTimeZoneId = tempPreviousTimeZoneId != "FFFF" ? Int32.Parse(tempPreviousTimeZoneId, System.Globalization.NumberStyles.HexNumber) : default(Int32?);

                if (message.PreviousTimeZoneId.HasValue)
                {
                    //Fetch olson id from db
                    var tzPre = TimeZoneService.GetDataById(message.PreviousTimeZoneId.Value);
                    message.PreviousOlsonId = tzPre.Name;
                }

                string tempNewTimeZoneId = specificEventString.Substring(8, 4);
                message.NewTimeZoneId = tempNewTimeZoneId != "FFFF" ? Int32.Parse(tempNewTimeZoneId, System.Globalization.NumberStyles.HexNumber) : default(Int32?);

                if (message.NewTimeZoneId.HasValue)
                {
                    //Fetch olson id from db
                    var tzNew = TimeZoneService.GetDataById(message.NewTimeZoneId.Value);
                    message.NewOlsonId = tzNew.Name;
                }

                //Event type
                if (message.PreviousTimeZoneId.HasValue)
                {
                    // The event kind depends only on whether a previous id exists; a missing new
                    // id does not change it.
                    message.ehcpEvent = EHCP_EVENT.TIME_ZONE_CHANGED;
                }
                else
                {
                    message.ehcpEvent = EHCP_EVENT.TIME_ZONE_CHANGED_NO_INFORMATION_ABOUT_PREVIOUS_TIMEZONE;
                }

                eventMsg.SpecificEvent = message;
                _logger.Info("",
                    $"Event={message.ehcpEvent}" +
                    $",PreviousTimeZoneId={(message.PreviousTimeZoneId.HasValue ? message.PreviousTimeZoneId.Value.ToString() : "null")} - PrevOlsonId={message.PreviousOlsonId}" +
                    $", NewTimeZoneId={(message.NewTimeZoneId.HasValue ? message.NewTimeZoneId.Value.ToString() : "null")} - NewOlsonId={message.NewOlsonId}" +
                    $", panel account Id = {eventMsg.panelAccount}");
            }

            if (eventGroupTypeString == "UCC")
            {
                EHCP_EVENT_ALARM_CANCELLED message = new EHCP_EVENT_ALARM_CANCELLED();

                // The character at 4 selects the alarm kind and index 5 is not read. Device number
                // is at 6-8 and interface id at 9-11; any unlisted character gives UNKNOWN.
                string tmpEventChar = specificEventString.Substring(4, 1);

                message.deviceNumber = int.Parse(specificEventString.Substring(6, 3));

                switch (tmpEventChar)
                {
                    case "2":
                        message.ehcpEvent = EHCP_EVENT.INTRUDER_ALARM_CANCELLED;
                        break;
                    case "4":
                        message.ehcpEvent = EHCP_EVENT.INFORM_ALARM_CANCELLED;
                        break;
                    case "5":
                        message.ehcpEvent = EHCP_EVENT.INTRUDER_ALARM_CANCELLED_MANUALLY;
                        break;
                    case "H":
                        message.ehcpEvent = EHCP_EVENT.EAR_ALARM_CANCELLED;
                        break;
                    case "C":
                        message.ehcpEvent = EHCP_EVENT.CARBON_MONOXIDE_ALARM_CANCELLED;
                        break;
                    case "F":
                        message.ehcpEvent = EHCP_EVENT.FIRE_ALARM_CANCELLED;
                        break;
                    default:
                        message.ehcpEvent = EHCP_EVENT.UNKNOWN;
                        break;
                }

                message.interfaceId = int.Parse(specificEventString.Substring(9, 3));

                eventMsg.SpecificEvent = message;
                _logger.Info("",
                    $"Event={message.ehcpEvent}, Alarm Cancelled event received");
            }

            if(eventGroupTypeString =="AMR") //MRM
            {
                // AnnouncementTime is the panel time minus the minutes at 5-7, formatted with the
                // current culture's short-time pattern "t". For example, 10:30 and "015" give the
                // short form of 10:15.
                var message = new EHCP_EVENT_MISSED_REMINDER() 
                {  ehcpEvent = EHCP_EVENT.MISSED_REMINDER
                    , ReminderType = (MissedReminderTypes)int.Parse(specificEventString.Substring(4, 1))
                    , AnnouncementTime = eventMsg.PanelTime.AddMinutes(-1 * int.Parse(specificEventString.Substring(5, 3))).ToString("t") 
                };

                var announcedHour = int.Parse(specificEventString.Substring(8, 2));
                var announcedMinute = int.Parse(specificEventString.Substring(10, 2));
                // An hour or minute of 99 means no announced time. Otherwise the numbers are
                // joined without zero padding, so 8 and 5 give "8:5".
                message.AnnouncedTime =  (announcedHour == 99 || announcedMinute == 99) ? null : $"{announcedHour}:{announcedMinute}";

                eventMsg.SpecificEvent = message;
                _logger.Info("",
                    $"Event={message.ehcpEvent}, Missed Reminder event received");
            }

            if(eventGroupTypeString == "TEB") //Empty Battery
            {
                var message = new EHCP_EVENT_EMPTY_BATTERY() 
                {  deviceNumber = int.Parse(specificEventString.Substring(4, 3)),
                    batteryLevelPercentage = int.Parse(specificEventString.Substring(7, 3)) };
                if(specificEventString[0] == 'A')
                {
                    // Device number 0 selects the panel-level empty-battery events; any other
                    // number selects the device-level ones.
                    message.ehcpEvent = message.deviceNumber == 0 ?EHCP_EVENT.EMPTY_BATTERY_START : EHCP_EVENT.DEVICE_EMPTY_BATTERY_START;
                }
                else
                {
                    message.ehcpEvent = message.deviceNumber == 0 ? EHCP_EVENT.EMPTY_BATTERY_END : EHCP_EVENT.DEVICE_EMPTY_BATTERY_END;
                }

                eventMsg.SpecificEvent = message;
                _logger.Info("",
                    $"Event={message.ehcpEvent}, event received");
            }

            if (eventGroupTypeString == "SID")//Supervision
            {
                // Device number at 4-6; 'A' at index 0 starts the no-activity state, anything else
                // ends it.
                var message = new EHCP_EVENT_NO_ACTIVITY() { deviceNumber = int.Parse(specificEventString.Substring(4, 3)) };
                if (specificEventString[0] == 'A')
                {
                    message.ehcpEvent = EHCP_EVENT.NO_ACTIVITY_START;
                }
                else
                {
                    message.ehcpEvent = EHCP_EVENT.NO_ACTIVITY_END;
                }

                eventMsg.SpecificEvent = message;
                _logger.Info("",
                    $"Event={message.ehcpEvent}, event received");
            }

            // Events that we should log, but no handle,
            // these events are taken out from the "UNKNOWN" bucket and get separate definition with no handling.
            if (eventGroupTypeString == "IPR" || eventGroupTypeString == "CDR" || eventGroupTypeString == "ITE")
            {
                // These three codes become LOG_ONLY rather than staying UNKNOWN, so they avoid the
                // unknown-message debug log.
                var message = new EHCP_LogOnlyEvent();
                message.ehcpEvent = EHCP_EVENT.LOG_ONLY;

                eventMsg.SpecificEvent = message;
                _logger.Info("",
                    $"Event={message.ehcpEvent}, event received");
            }

            //Set Device identifier
            if (string.IsNullOrWhiteSpace(eventMsg.SpecificEvent.DeviceIdentifier)
                && eventMsg.SpecificEvent.deviceNumber != 0)
            {
                // Runs only when the specific event has no DeviceIdentifier and a non-zero device
                // number. The device family derived from DeviceType narrows the query, and the
                // first device whose DeviceId equals that number is used.
                var deviceFamily = eventMsg.DeviceType.GetDeviceFamily();
                var deviceInfo = _devicesDataManagerAdl.GetDevices(
                        eventMsg.panelAccount,
                        eventMsg.PanelId,
                        new AdlDevicesFilter
                        {
                            DeviceFamilyTypes = new List<int> { (int)deviceFamily }
                        })
                        .FirstOrDefault(o => o.DeviceId == eventMsg.SpecificEvent.deviceNumber);

                // When no device matches, no attributes are added and the message is otherwise
                // unchanged.
                if (deviceInfo is not null)
                {
                    string deviceIdentifier = deviceInfo.DeviceIdentifier;
                    ActvtTypes? deviceActvtType = deviceInfo.ActivityType;

                    if (!string.IsNullOrWhiteSpace(deviceIdentifier))
                    {
                        // A separate parameter instance is resolved for each attribute, so the
                        // identifier and the activity type are added as two entries.
                        var deviceIdentifierParameter = IocManager.Instance.Resolve<INotificationParameter>();

                        deviceIdentifierParameter.Key = AlertAttributeTypeEnum.device_identifier;
                        deviceIdentifierParameter.Value = deviceIdentifier;

                        eventMsg.AlertAttributes.AddOrUpdateAttribute(deviceIdentifierParameter);
                    }

                    if (deviceActvtType.HasValue)
                    {
                        var deviceActvtTypeParameter = IocManager.Instance.Resolve<INotificationParameter>();
                        deviceActvtTypeParameter.Key = AlertAttributeTypeEnum.device_actvt_type;
                        // The activity type is stored as its integer value in text, e.g. "3", not
                        // as the enum name.
                        deviceActvtTypeParameter.Value = ((int)deviceActvtType.Value).ToString();

                        eventMsg.AlertAttributes.AddOrUpdateAttribute(deviceActvtTypeParameter);
                    }
                }
            }

            // Reached with UNKNOWN when no branch matched, or after TFC reset a non-"S"
            // transmission type, or after SRS saw an unlisted code.
            if (eventMsg.SpecificEvent.ehcpEvent == EHCP_EVENT.UNKNOWN)
            {
                _logger.Debug($"Unknown message type received: {eventGroupTypeString}, additional info: {specificEventString}");
            }
        }

        // Runs after both the new and the legacy parsing paths, but not after the two early
        // returns above.
        OverrideDeviceTypeIfNeeded(eventMsg);

        _logger.Debug(@"<<<----------------------------------------------");

        // messageRecord is inherited from Parse and receives the same object that is returned.
        messageRecord = eventMsg;
        return eventMsg;
    }

    /// <summary>
    /// Acts only on VOICE_PANIC_BUTTON_EPP_N. It queries regular devices for the account with panel
    /// id 0, takes the first one whose DeviceId equals the event's device number, and replaces
    /// DeviceType with that device's BaseDeviceType when set. With no device or no base type,
    /// DeviceType is left as it was.
    /// </summary>
    private void OverrideDeviceTypeIfNeeded(AlertMsg eventMsg)
    {
        if (eventMsg.SpecificEvent is not null &&
           eventMsg.DeviceType == DEVICE_TYPE.VOICE_PANIC_BUTTON_EPP_N)
        {
            var device = _devicesDataManagerAdl.GetDevices(eventMsg.panelAccount, 0, new AdlDevicesFilter
            {
                DeviceFamilyTypes =
            new List<int>
            {
                (int)DeviceFamilyTypes.RegularDevice
            }
            }).FirstOrDefault(o => o.DeviceId == eventMsg.SpecificEvent.deviceNumber);
            if (device is not null)
            {
                var adlDevice = device.BaseDeviceType;
                if(adlDevice.HasValue)
                    eventMsg.DeviceType = device.BaseDeviceType.Value;
            }
        }
    }

    /// <summary>
    /// Try to parse message with the new parser, according to alert version.
    /// </summary>
    private IAlertMsg TryParseMessage(string specificEventString, TimeInfo timeInfo)
    {
        // The pattern is not anchored, so it finds the leftmost '#' whose following text fits the
        // body layout and ends with '!'. That can be the header's own '#', whose status character
        // then counts as the first skipped character.
        var match = eventBodyRegularExpression.Match(specificEventString);

        //If it matches the regex it should be a V1 message.
        if (match.Success)
        {
            // A null result from the factory means the event is not handled there; this method
            // then returns null too, and ParseBytes uses the legacy branches.
            var dto = EventMessageParserInputDto.BuildFrom(match, timeInfo);
            var message = _eventMessageParserFactory.Parse(dto);
            if (message is not null)
            {
                return message;
            }
        }
        
        return null;
    }

    /// <summary>
    /// Checks run in order and the first matching pair wins. For example, DAILY_ACTIVITY_DETECTIONS
    /// with 3 gives LACK_OF_ACTIVITY_ALERT and with 0 gives its ENDED event. HOUR_MAX with 0,
    /// exit-bed with 0 and any unlisted rule type fall through to HOME_LOW_ACTIVITY_ALERT.
    /// </summary>
    private EHCP_EVENT SetEventTypeForActivityRuleAlert(ActivityRuleTypes ruleType, int value)
    {
        if (ruleType == ActivityRuleTypes.MOTION_MAT_HEALTHY_LIMIT && value == 0)
        {
            return EHCP_EVENT.HOME_LOW_ACTIVITY_ALERT_WAKE_UP_ALERT;
        }

        if (ruleType == ActivityRuleTypes.MOTION_MAT_HEALTHY_LIMIT && value > 0)
        {
            return EHCP_EVENT.HOME_LOW_ACTIVITY_ALERT_WAKE_UP_ALERT_RELEASED;
        }

        if (ruleType == ActivityRuleTypes.BED_OCCUPANCY_BED_SENSOR_EXIT_BED_THRESHOLD && value == 1)
        {
            return EHCP_EVENT.HOME_LOW_ACTIVITY_ALERT_EXIT_BED_ALERT;
        }

        if (ruleType == ActivityRuleTypes.BED_OCCUPANCY_BED_SENSOR_EXIT_BED_THRESHOLD && value > 1)
        {
            return EHCP_EVENT.HOME_LOW_ACTIVITY_ALERT_RE_ENTRY_TO_BED_ALERT;
        }

        if (ruleType == ActivityRuleTypes.DAILY_ACTIVITY_DETECTIONS && value == 0)
        {
            return EHCP_EVENT.HOME_LOW_ACTIVITY_ALERT_LACK_OF_ACTIVITY_ALERT_ENDED;
        }

        if (ruleType == ActivityRuleTypes.DAILY_ACTIVITY_DETECTIONS && value > 0)
        {
            return EHCP_EVENT.HOME_LOW_ACTIVITY_ALERT_LACK_OF_ACTIVITY_ALERT;
        }

        if (ruleType == ActivityRuleTypes.QUARTER_DAY_DETECTIONS)
        {
            return EHCP_EVENT.HOME_LOW_ACTIVITY_ALERT_QUARTER_DAY_DETECTIONS;
        }

        if (ruleType == ActivityRuleTypes.QUARTER_DAY_MAX_DETECTIONS)
        {
            return EHCP_EVENT.HOME_LOW_ACTIVITY_ALERT_QUARTER_DAY_MAX_DETECTIONS;
        }

        if (ruleType == ActivityRuleTypes.QUARTER_DAY_MIN_DETECTIONS)
        {
            return EHCP_EVENT.HOME_LOW_ACTIVITY_ALERT_QUARTER_DAY_MIN_DETECTIONS;
        }

        if (ruleType == ActivityRuleTypes.HOUR_ACTIVITY_DETECTIONS && value == 0)
        {
            return EHCP_EVENT.HOME_LOW_ACTIVITY_ALERT_HOUR_ACTIVITY_DETECTIONS_RELEASED;
        }

        if (ruleType == ActivityRuleTypes.HOUR_ACTIVITY_DETECTIONS && value > 0)
        {
            return EHCP_EVENT.HOME_LOW_ACTIVITY_ALERT_HOUR_ACTIVITY_DETECTIONS;
        }

        if (ruleType == ActivityRuleTypes.HOUR_MAX_ACTIVITY_DETECTIONS && value > 0)
        {
            return EHCP_EVENT.HOME_LOW_ACTIVITY_ALERT_HOUR_MAX_ACTIVITY_DETECTIONS;
        }

        if (ruleType == ActivityRuleTypes.HOUR_MIN_ACTIVITY_DETECTIONS)
        {
            return EHCP_EVENT.HOME_LOW_ACTIVITY_ALERT_HOUR_MIN_ACTIVITY_DETECTIONS;
        }

        if (ruleType == ActivityRuleTypes.UNAVAILABILITY)
        {
            return EHCP_EVENT.DEVICE_LACK_OF_CONTACT;
        }

        return EHCP_EVENT.HOME_LOW_ACTIVITY_ALERT;
    }

    /// <summary>
    /// Both "VP" and "RD" give Voice; every other code, numeric ones included, gives Vp.
    /// </summary>
    private static PanelInformationRecordAttributeTypeEnum GetRecordAttributeType(string tempAttributeString)
    {
        if (tempAttributeString == "VP")
            return PanelInformationRecordAttributeTypeEnum.Voice;
        if (tempAttributeString == "RD")
            return PanelInformationRecordAttributeTypeEnum.Voice;

        return PanelInformationRecordAttributeTypeEnum.Vp;
    }

    /// <summary>
    /// Local code table used by the IDR and IVR/IVS branches. "44" and "VP" share Voice, "4F" and
    /// "RD" share NEED_V3_TO_IDENTIFY_DEVICE_TYPE, and any unlisted code gives UNKNOWN.
    /// </summary>
    private static DEVICE_TYPE GetDeviceType(string tempDeviceTypeString)
    {
        DEVICE_TYPE deviceType;
        switch (tempDeviceTypeString)
        {
            case "00":
                deviceType = DEVICE_TYPE.SIREN_INDOOR;
                break;
            case "01":
                deviceType = DEVICE_TYPE.MOTION_SENSOR_E;
                break;
            case "26":
                deviceType = DEVICE_TYPE.DEVICE_TYPE_CONNECTIVITY;
                break;
            case "2B":
                deviceType = DEVICE_TYPE.FLOOD_SENSOR;
                break;
            case "37":
                deviceType = DEVICE_TYPE.DC_SENSOR;
                break;
            case "39":
                deviceType = DEVICE_TYPE.PIR_SENSOR_E;
                break;
            case "41":
                deviceType = DEVICE_TYPE.OUTDOOR_SIREN;
                break;
            case "44":
            case "VP":
                deviceType = DEVICE_TYPE.Voice;
                break;
            case "45":
                deviceType = DEVICE_TYPE.VOICE_PANIC_BUTTON_EPP_N;
                break;
            case "4F":
            case "RD":
                deviceType = DEVICE_TYPE.NEED_V3_TO_IDENTIFY_DEVICE_TYPE;
                break;
            default:
                deviceType = DEVICE_TYPE.UNKNOWN;
                break;
        }

        return deviceType;
    }

    /// <summary>
    /// Looks up an enum member by its DescriptionAttribute text. A member without the attribute is
    /// matched by its field name instead, and a member that has the attribute cannot be matched by
    /// name.
    /// </summary>
    private static T GetValueFromDescription<T>(string description)
    {
        var type = typeof(T);
        if (!type.IsEnum)
        {
            throw new InvalidOperationException();
        }

        // Fields are scanned in reflection order and the first match is returned, so if two
        // members share a description, only one of them can ever be returned.
        foreach (var field in type.GetFields())
        {
            var attribute = System.Attribute.GetCustomAttribute(field, typeof(System.ComponentModel.DescriptionAttribute))
                as System.ComponentModel.DescriptionAttribute;
            if (attribute != null)
            {
                if (attribute.Description == description)
                {
                    return (T)field.GetValue(null);
                }
            }
            else
            {
                if (field.Name == description)
                {
                    return (T)field.GetValue(null);
                }
            }
        }

        // Reached when no member matches; the IRS branch lets this exception propagate out of
        // ParseBytes.
        throw new ArgumentException("Description not found.", $"Enum type {typeof(T)} description {description}");
    }

    /// <summary>
    /// Each count is 15 minutes. Example: 34 gives 510 minutes,
    /// "08:30". Only the time of day is kept, so 96 wraps to "00:00".
    /// </summary>
    private static string GetTime(int quarterHourCounter)
    {
        const int minutesPerQuarterHour = 15;

        TimeSpan timeSpanFromStartDay = new System.TimeSpan(0, quarterHourCounter * minutesPerQuarterHour, 0);
        // Building a DateTime from the span's ticks lets TimeOfDay discard whole days, which
        // produces the wrap described above.
        DateTime dateOfCurrentDayWithMinutesOnly = new DateTime(timeSpanFromStartDay.Ticks);

        // The "hh" specifier of TimeSpan gives two-digit hours from 00 to 23, and the colon must
        // be escaped in a custom TimeSpan format.
        return dateOfCurrentDayWithMinutesOnly.TimeOfDay.ToString(@"hh\:mm");
    }
}
