/*
 * Parses one uploaded panel activity file, held as raw bytes, into an ActivityMessageRecord.
 * ParseBytes decodes the bytes as ASCII and lets an EventMatcher regex split out the header
 * groups. It hands them to ParseLogParameters, which fills in panel identity, versions, time-zone
 * data, timestamps, and the PoSA, analyze and out-of-home blocks. When the main match yields an
 * ANL value but no analyze flag, ParseLogParametersPartialRegex rescans the text instead. Binary
 * sections are cut from the byte array at offsets found in the text, each guarded by
 * EnsureWithinBuffer, and HandleCRC turns the content section into fixed-size activity records
 * through FillActivities. Message and event counters are static and shared by every parse in the
 * process, and any failure in ParseBytes dumps the raw buffer to disk before the exception is
 * rethrown.
 */
namespace BL.PanelDetections.ParsingMessageConsumer
{
    using System;
    using System.Globalization;
    using System.Linq;
    using System.Text;
    using System.Text.RegularExpressions;
    using WeR.Infrastructure.Logging;
    using WeR.Infrastructure.Logging.Entites;
    using WeR.Infrastructure.Entites.TimeZone;
    using System.IO;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using WeR.Infrastructure.Infrastructure.Ioc;
    using WeR.Infrastructure.Enums;
    using LORRITOR.TimeZone;
    using WeR.Infrastructure.Interfaces.TimeZone;
    using BL.PanelDetections.Alert;

    /// <summary>
    /// Parser for the V1 text-framed format; every helper is static, and the only instance state it
    /// touches is the inherited messageRecord, set near the end of ParseBytes.
    /// </summary>
    public class ParseV1Events : Parse<ActivityMessageRecord>
    {
        private static readonly Logger _logger = new Logger(typeof(Parser), WeRLogicalUnit.Panel);
        /// <summary>
        /// Running totals across all parses in the process, copied onto each record by HandleCRC
        /// and logged at most about once every 30 seconds.
        /// </summary>
        static Int64 _totalMessages = 0;
        static Int64 _totalEvents = 0;
        /// <summary>
        /// Time of the last totals report; it starts at type initialisation, so the first report
        /// comes only once more than 30 seconds have passed since then.
        /// </summary>
        static DateTime _lastReportTime = DateTime.Now;
        /// <summary>
        /// OutOfHomeStatus value that ParseOutOfHome treats like an absent status, leaving the
        /// out-of-home block untouched.
        /// </summary>
        public const string UndefinedStatus = "2";

        /// <summary>
        /// Detects the format by looking for the EHCA marker in at most the first 100 bytes;
        /// Math.Min keeps short buffers in range, and an empty buffer gives an empty string and so
        /// false.
        /// </summary>
        public static bool IsV1Format(byte[] allBytes)
        {
           return System.Text.Encoding.ASCII.GetString(allBytes, 0, Math.Min(100, allBytes.Length)).IndexOf("EHCA") >= 0;
        }

        /// <summary>
        /// Runs the whole parse. The order matters because HandleCRC needs the timestamps, time
        /// zone id and offset that ParseLogParameters has already stored on the record.
        /// </summary>
        public override ActivityMessageRecord ParseBytes(byte[] allBytes)
        {
            try
            {
                int length;
                int parsedLength;
                // ASCII decoding gives one char per byte, so every index found in allText is also
                // a valid byte offset into allBytes, which the later Array.Copy calls rely on.
                string allText = System.Text.Encoding.ASCII.GetString(allBytes);
                // Takes the decimal Content-Length header and subtracts 7, so a header of 107
                // gives a parsedLength of 100; if the header is absent the group is empty and
                // int.Parse throws into the catch below.
                parsedLength = int.Parse(Regex.Match(allText, "(?:Content-Length\\: )(\\d+)").Groups[1].Value) - 7;
                IEventRegexMatcher eventMatcher = new EventMatcher(allText);
                // ParseExpression runs first so that MatchExpression holds the header match whose
                // named groups are read below.
                eventMatcher.ParseExpression();
                var fileHeaderRegisters = eventMatcher.MatchExpression.Groups;
                int indexANLgroup = -1;
                // GetANL returns the ANL text and, through indexANLgroup, its position in allText;
                // the fallback below rescans from that index.
                var anlValue = eventMatcher.GetANL(out indexANLgroup);
                //out ANL value if there was a match
                ActivityMessageRecord activityMessageRecord =
                    ParseLogParameters(fileHeaderRegisters,allText,allBytes);
                if(!string.IsNullOrEmpty(anlValue) 
                   && !activityMessageRecord.AnalyzeBlock.ShouldAnalyze.HasValue)
                {
                    // means no match in main regex and must rematch ANL
                    ParseLogParametersPartialRegex(allText, activityMessageRecord,
                                                   indexANLgroup, anlValue,allBytes);
                }
                _logger.Debug("ParseBytes", $"File Name: {activityMessageRecord.ProcFileName}{Environment.NewLine}");
                
                // The message slice starts where the header match begins and runs for parsedLength
                // bytes; EnsureWithinBuffer throws InvalidDataException before Array.Copy could
                // run past the buffer.
                length = eventMatcher.MatchExpression.Index;
                EnsureWithinBuffer(allBytes, length, parsedLength);
                byte[] myMessage = new byte[parsedLength];
                System.Array.Copy(allBytes, length, myMessage, 0, parsedLength);
                // Content bytes start 8 characters past the start of the contentLength group;
                // because of the ASCII mapping, this is also their byte offset.
                int positionOfContent = fileHeaderRegisters["contentLength"].Index + 8;
                string contentLengthString = fileHeaderRegisters["contentLength"].Value;
                // With content present, HandleCRC decides success. Without content, a file counts
                // as parsed only when it has no PoSA block; otherwise ParsingSuccessful stays
                // false, as ParseLogParameters set it.
                if (!String.IsNullOrEmpty(contentLengthString))
                {
                    HandleCRC(activityMessageRecord, allText, positionOfContent, contentLengthString, myMessage, allBytes);
                }
                else if (!activityMessageRecord.PosaBlock.HasPoSA)
                {
                    activityMessageRecord.ParsingSuccessful = true; 
                }
                // The record is stored on the inherited messageRecord as well as returned,
                // together with the decoded text and the raw bytes.
                messageRecord = activityMessageRecord;
                activityMessageRecord.FileContent = allText;
                activityMessageRecord.ByteContent = allBytes;

                return activityMessageRecord;
            }
            catch (Exception ex)
            {
                // The raw buffer is written to disk for later inspection before the exception
                // propagates; SaveBufferToFile handles its own write errors so they don't replace
                // this one.
                SaveBufferToFile(allBytes);
                throw ex;
            }
        }

        /// <summary>
        /// Fallback used when the main regex gave an ANL value but no analyze flag. It sets
        /// ShouldAnalyze from the ANL suffix, and fills the PoSA block by fixed offsets only if
        /// SAF, SAL and PSA all appear after the ANL index.
        /// </summary>
        private static void ParseLogParametersPartialRegex(string allText, 
                                                          ActivityMessageRecord activityMessageRecord,
                                                          int anlIndex, string anlValue, byte[] allBytes)
        {
            try 
            {
                const int skipToPoSaLen = 8;
                const int timestampLength = 12;
                // An ANL value ending in 11 means analyze; any other ending gives false rather
                // than null, so ShouldAnalyze always gets a value here.
                var shouldAnalyze = anlValue.EndsWith("11");
                activityMessageRecord.AnalyzeBlock.ShouldAnalyze = shouldAnalyze;
                var restOfText = allText.Substring(anlIndex);
                if (restOfText.Contains("SAF") && restOfText.Contains("SAL") && restOfText.Contains("PSA"))
                {
                    activityMessageRecord.PosaBlock.HasPoSA = true;
                    // Each timestamp is the 12 characters starting 3 + 8 characters after its SAF
                    // or SAL tag, read as yyMMddHHmmss with no time-zone conversion; a malformed
                    // value throws FormatException into the catch.
                    activityMessageRecord.PosaBlock.FirstPoSaTime = DateTime.ParseExact(restOfText.Substring(restOfText.IndexOf("SAF") + 3 + skipToPoSaLen, timestampLength),
                        "yyMMddHHmmss", CultureInfo.InvariantCulture);
                    activityMessageRecord.PosaBlock.LastPoSaTime = DateTime.ParseExact(restOfText.Substring(restOfText.IndexOf("SAL") + 3 + skipToPoSaLen, timestampLength),
                         "yyMMddHHmmss", CultureInfo.InvariantCulture);

                    // The 8 characters after PSA are a hex byte count, e.g. 0000001A gives 26
                    // bytes; the bytes themselves follow directly after those 8 characters.
                    activityMessageRecord.PosaBlock.PoSABytesCount = int.Parse(restOfText.Substring(restOfText.IndexOf("PSA") + 3, skipToPoSaLen), NumberStyles.HexNumber);
                    // The copy offset is taken from allText rather than restOfText so that it is a
                    // real offset into allBytes.
                    EnsureWithinBuffer(allBytes, allText.IndexOf("PSA") + 3 + skipToPoSaLen, activityMessageRecord.PosaBlock.PoSABytesCount);
                    activityMessageRecord.PosaBlock.PoSABytes = new byte[activityMessageRecord.PosaBlock.PoSABytesCount];
                    Array.Copy(allBytes, allText.IndexOf("PSA") + 3 + skipToPoSaLen, activityMessageRecord.PosaBlock.PoSABytes, 0, activityMessageRecord.PosaBlock.PoSABytesCount);
                } 
                _logger.Debug("ParseLogParametersPartialRegex","Entered matching ANL fallback");
                _logger.Debug("ParseLogParametersPartialRegex",$"Should Analyze: {shouldAnalyze}{Environment.NewLine}");
                if (activityMessageRecord.PosaBlock.HasPoSA)
                {
                    _logger.Debug("ParseLogParametersPartialRegex",$"First PoSA Time: {activityMessageRecord.PosaBlock.FirstPoSaTime}{Environment.NewLine}");
                    _logger.Debug("ParseLogParametersPartialRegex",$"Last PoSA Time: {activityMessageRecord.PosaBlock.LastPoSaTime}{Environment.NewLine}");
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex, nameof(ParseLogParametersPartialRegex), "Error Parsing Event");
                throw ex;
            }
        }

        /// <summary>
        /// Builds the record from the named header groups. A group that did not match has an empty
        /// Value, which is why the optional sections check IsNullOrEmpty before parsing.
        /// </summary>
        private static ActivityMessageRecord ParseLogParameters(GroupCollection fileHeaderRegisters, string allText,
               byte[] allBytes)
        {
            try
            {
                ActivityMessageRecord activityMessageRecord = new ActivityMessageRecord
                {
                    panelAccount = fileHeaderRegisters["account"].Value,
                };

                // Puts the account on log4net's nested diagnostic context so that later log lines
                // on this thread carry it.
                log4net.NDC.Push($"Acc:{activityMessageRecord.panelAccount}");
                activityMessageRecord.protocolVersion = int.Parse(fileHeaderRegisters["protocolVersion"].Value);
                activityMessageRecord.model = int.Parse(fileHeaderRegisters["model"].Value);
                activityMessageRecord.ModelVersion = int.Parse(fileHeaderRegisters["modelVersion"].Value);
                // panelVersion is read as three two-digit decimal parts, e.g. 010203 gives major
                // 1, minor 2, patch 3.
                activityMessageRecord.PanelVersionMajor = int.Parse(fileHeaderRegisters["panelVersion"].Value.Substring(0, 2));
                activityMessageRecord.PanelVersionMinor = int.Parse(fileHeaderRegisters["panelVersion"].Value.Substring(2, 2));
                activityMessageRecord.PanelVersionPatch = int.Parse(fileHeaderRegisters["panelVersion"].Value.Substring(4, 2));
                // The numeric codes are cast straight to the enums; a value with no matching enum
                // member is kept as-is, without error.
                activityMessageRecord.PreviousFileLost = (ActivityFileLossTypes)int.Parse(fileHeaderRegisters["previousFileLost"].Value);
                activityMessageRecord.PanelDeviceType = (PanelDeviceTypes)int.Parse(fileHeaderRegisters["deviceType"].Value);
                DateTime? firstActivityTimestamp = null;
                DateTime? lastActivityTimestamp = null;
                DateTime? safTimestamp = null;
                DateTime? salTimestamp = null;
                int? NonTimeZoneOffset = null; //time zone offset from files data instead of using timezone micro-service result
                // TimeZoneId is parsed as hex, e.g. 01F4 gives 500. A blank value or FFFF leaves
                // it null, which later switches all timestamp handling to the server-local path.
                if(!string.IsNullOrWhiteSpace(fileHeaderRegisters["TimeZoneId"].Value) 
                    && fileHeaderRegisters["TimeZoneId"].Value != "FFFF")
                {
                    activityMessageRecord.TimeZoneId = Int16.Parse(fileHeaderRegisters["TimeZoneId"].Value, 
                                                                           NumberStyles.AllowHexSpecifier);
                }
                else
                {
                    activityMessageRecord.TimeZoneId = null;
                }
                // The time-zone handler is resolved from the IoC container on each call.
                ITimeZoneEventHandler timeZoneService = IocManager.Instance.Resolve<ITimeZoneEventHandler>();
                // OffsetFromUtc is overwritten only when the header carries an offset; otherwise
                // HandleEventTimeZone receives whatever value the new record already holds.
                if (!string.IsNullOrWhiteSpace(fileHeaderRegisters["TimeZoneOffset"].Value))
                {
                    activityMessageRecord.OffsetFromUtc = timeZoneService.GetDateTimeOffset(fileHeaderRegisters["TimeZoneOffset"].Value);
                }
                // The file creation time uses a four-digit year (yyyyMMddHHmmss), unlike the
                // yyMMddHHmmss body timestamps, and the time-zone service turns it into panel and
                // server times.
                TimeInfo timeInfo =
                    timeZoneService.HandleEventTimeZone(activityMessageRecord.OffsetFromUtc,
                   DateTime.ParseExact(fileHeaderRegisters["datetime"].Value, "yyyyMMddHHmmss", CultureInfo.InvariantCulture));

                activityMessageRecord.FilePanelUtcTime = timeInfo.PanelUtcTime;
                activityMessageRecord.FilePanelTime = timeInfo.PanelTime;
                activityMessageRecord.FileServerUtcTime = timeInfo.ServerUtcTime;
                activityMessageRecord.FileServerTime = timeInfo.ServerTime;
                // Starts out false; only ParseBytes or HandleCRC set it to true later.
                activityMessageRecord.ParsingSuccessful = false;
                // The file name is the account, the creation datetime text and the file counter,
                // joined with no separators and ending in .dat.
                activityMessageRecord.ProcFileName = $"{fileHeaderRegisters["account"].Value}{fileHeaderRegisters["datetime"].Value}{fileHeaderRegisters["fileCounter"].Value}.dat";

                // The activity range is parsed only when both ends are present; if either end is
                // missing, both stay null and the Start/End fields are not set here.
                if (!string.IsNullOrEmpty(fileHeaderRegisters["firstActivityTimestamp"].Value)
                    && !string.IsNullOrEmpty(fileHeaderRegisters["lastActivityTimestamp"].Value))
                {
                    firstActivityTimestamp = DateTime.ParseExact(fileHeaderRegisters["firstActivityTimestamp"].Value, "yyMMddHHmmss", CultureInfo.InvariantCulture);
                    lastActivityTimestamp = DateTime.ParseExact(fileHeaderRegisters["lastActivityTimestamp"].Value, "yyMMddHHmmss", CultureInfo.InvariantCulture);
                }

                // A PoSA block needs all three groups; any one of them missing leaves HasPoSA
                // untouched.
                if (!string.IsNullOrEmpty(fileHeaderRegisters["safTxt"].Value)
                    && !string.IsNullOrEmpty(fileHeaderRegisters["salTxt"].Value)
                    && !string.IsNullOrEmpty(fileHeaderRegisters["psaTxt"].Value))
                {
                    activityMessageRecord.PosaBlock.HasPoSA = true;
                    safTimestamp = DateTime.ParseExact(fileHeaderRegisters["safTxt"].Value, "yyMMddHHmmss", CultureInfo.InvariantCulture);
                    salTimestamp = DateTime.ParseExact(fileHeaderRegisters["salTxt"].Value, "yyMMddHHmmss", CultureInfo.InvariantCulture);
                    const int skipFourBytes = 8;
                    // The first 8 hex characters of psaTxt are the byte count, and the PoSA bytes
                    // start right after them, at the group's index plus 8 in allBytes.
                    activityMessageRecord.PosaBlock.PoSABytesCount = int.Parse(fileHeaderRegisters["psaTxt"].Value.Substring(0, skipFourBytes), NumberStyles.HexNumber);
                    EnsureWithinBuffer(allBytes, fileHeaderRegisters["psaTxt"].Index + skipFourBytes, activityMessageRecord.PosaBlock.PoSABytesCount);
                    activityMessageRecord.PosaBlock.PoSABytes = new byte[activityMessageRecord.PosaBlock.PoSABytesCount];
                    Array.Copy(allBytes, fileHeaderRegisters["psaTxt"].Index + skipFourBytes, activityMessageRecord.PosaBlock.PoSABytes, 0, activityMessageRecord.PosaBlock.PoSABytesCount);
                }

                // Same rule as the fallback: a value ending in 11 sets ShouldAnalyze to true. An
                // empty group leaves it null, which is what triggers the fallback in ParseBytes.
                if (!string.IsNullOrEmpty(fileHeaderRegisters["analyze"].Value))
                {
                    activityMessageRecord.AnalyzeBlock.ShouldAnalyze = fileHeaderRegisters["analyze"].Value.EndsWith("11");
                }

                // With a time zone id, the body timestamps are taken as UTC and converted to
                // panel-local time with UTCtoLocal; the PoSA and activity ranges go through the
                // same helper but land in different fields.
                if (activityMessageRecord.TimeZoneId != null)
                {
                    if(activityMessageRecord.PosaBlock.HasPoSA 
                        && safTimestamp.HasValue && salTimestamp.HasValue)
                    {
                        SetDateTimeFieldsByDataType(activityMessageRecord,
                                                activityMessageRecord.PosaBlock.HasPoSA,
                                                TimeZoneService.UTCtoLocal(safTimestamp.Value, activityMessageRecord.TimeZoneId.Value),
                                                TimeZoneService.UTCtoLocal(salTimestamp.Value, activityMessageRecord.TimeZoneId.Value),
                                                safTimestamp.Value,
                                                salTimestamp.Value);
                          
                    }
                    if(firstActivityTimestamp.HasValue && lastActivityTimestamp.HasValue)
                    {
                        SetDateTimeFieldsByDataType(activityMessageRecord,
                                                false,
                                                TimeZoneService.UTCtoLocal(firstActivityTimestamp.Value, activityMessageRecord.TimeZoneId.Value),
                                                TimeZoneService.UTCtoLocal(lastActivityTimestamp.Value, activityMessageRecord.TimeZoneId.Value),
                                                firstActivityTimestamp.Value,
                                                lastActivityTimestamp.Value);
                         
                    }
                }
                else
                {
                    //if the panel doesn't use IANA id, the time zone is computed consistently by SERVER timestamps
                    if (activityMessageRecord.PosaBlock.HasPoSA
                        && safTimestamp.HasValue && salTimestamp.HasValue)
                    {
                        // Here the timestamps are taken as local, and ToUniversalTime converts
                        // them using the server's own time zone.
                        SetDateTimeFieldsByDataType(activityMessageRecord,
                                            activityMessageRecord.PosaBlock.HasPoSA,
                                            safTimestamp.Value,
                                            salTimestamp.Value,
                                            safTimestamp.Value.ToUniversalTime(),
                                            salTimestamp.Value.ToUniversalTime());

                    }
                    if (firstActivityTimestamp.HasValue && lastActivityTimestamp.HasValue)
                    {
                        SetDateTimeFieldsByDataType(activityMessageRecord,
                                                false,
                                                firstActivityTimestamp.Value,
                                                lastActivityTimestamp.Value,
                                                firstActivityTimestamp.Value.ToUniversalTime(),
                                                lastActivityTimestamp.Value.ToUniversalTime());

                    }
                }
                //UTC time zone distance calc
                if (activityMessageRecord.PosaBlock.HasPoSA)
                    NonTimeZoneOffset = (int)(activityMessageRecord.PosaBlock.FirstPoSaTime - activityMessageRecord.PosaBlock.FirstPoSaUtcTime).TotalMinutes;
                else
                    NonTimeZoneOffset = (int)(activityMessageRecord.StartDateTime - activityMessageRecord.StartDateUtcTime).TotalMinutes;

                // The offset is local time minus UTC in minutes, taken from the first PoSA time
                // when there is PoSA and from the activity start otherwise; local 10:00 against
                // UTC 08:00 gives 120, which HandleCRC later passes to every activity record.
                activityMessageRecord.TimeZoneOffset = NonTimeZoneOffset??0;
                // Runs after TimeZoneId is settled, since the out-of-home block copies it.
                ParseOutOfHome(fileHeaderRegisters, allBytes, activityMessageRecord);
                // The debug block re-parses some header groups only for logging; communication
                // channel 1 is printed as GPRS and any other value as Unknown.
                if (_logger.DefaultLoggerDebugMode)
                {
                    _logger.Debug("ParseLogParameters", $"Protocol Version: {activityMessageRecord.protocolVersion}");
                    _logger.Debug("ParseLogParameters", $"deviceType: { int.Parse(fileHeaderRegisters["deviceType"].Value)}{Environment.NewLine}");
                    _logger.Debug("ParseLogParameters", $"Model: {activityMessageRecord.model}");
                    _logger.Debug("ParseLogParameters", $"Model Version: {activityMessageRecord.ModelVersion}{Environment.NewLine}");
                    _logger.Debug("ParseLogParameters", $"Account Number: {activityMessageRecord.panelAccount}");
                    _logger.Debug("ParseLogParameters", $"File Creation Time: {DateTime.ParseExact(fileHeaderRegisters["datetime"].Value, "yyyyMMddHHmmss", CultureInfo.InvariantCulture)}");
                    _logger.Debug("ParseLogParameters", $"File Id: {int.Parse(fileHeaderRegisters["fileCounter"].Value, NumberStyles.AllowHexSpecifier)}");
                    _logger.Debug("ParseLogParameters", $"Communication Channel: {(int.Parse(fileHeaderRegisters["communicationChannel"].Value) == 1 ? "GPRS" : "Unknown")}");
                    _logger.Debug("ParseLogParameters", $"Panel Version: {activityMessageRecord.PanelVersionMajor}.{activityMessageRecord.PanelVersionMinor}.{activityMessageRecord.PanelVersionPatch}{Environment.NewLine}");
                    _logger.Debug("ParseLogParameters", $"Panel Memory Map: {int.Parse(fileHeaderRegisters["panelMemoryMap"].Value)}");
                    _logger.Debug("ParseLogParameters", $"Was Previous File Lost: {activityMessageRecord.PreviousFileLost}");
                    _logger.Debug("ParseLogParameters", $"First Activity Time: {activityMessageRecord.StartDateTime}{Environment.NewLine}");
                    _logger.Debug("ParseLogParameters", $"Last Activity Time: {activityMessageRecord.EndDateTime}{Environment.NewLine}");
                    _logger.Debug("ParseLogParameters", $"Should Analyze: {activityMessageRecord.AnalyzeBlock.ShouldAnalyze}{Environment.NewLine}");
                    if (activityMessageRecord.PosaBlock.HasPoSA)
                    {
                        _logger.Debug("ParseLogParameters", $"First PoSA Time: {activityMessageRecord.PosaBlock.FirstPoSaTime}{Environment.NewLine}");
                        _logger.Debug("ParseLogParameters", $"Last PoSA Time: {activityMessageRecord.PosaBlock.LastPoSaTime}{Environment.NewLine}");
                    }
                }
                return activityMessageRecord;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, nameof(ParseLogParameters), "Error Parsing Event");
                throw ex;
            }
        }

        /// <summary>
        /// Fills the out-of-home block only when a status is present and is not the undefined value
        /// 2; status 1 means true and any other value means false.
        /// </summary>
        private static void ParseOutOfHome(GroupCollection fileHeaderRegisters, byte[] allBytes, ActivityMessageRecord activityMessageRecord)
        {
            string outOfHomeStatus = fileHeaderRegisters["OutOfHomeStatus"].Value;
            if (!string.IsNullOrEmpty(outOfHomeStatus) && outOfHomeStatus != UndefinedStatus)
            {
                activityMessageRecord.OutOfHomeBlock.TimeZoneId = activityMessageRecord.TimeZoneId;
                activityMessageRecord.OutOfHomeBlock.HasOOH = true;
                activityMessageRecord.OutOfHomeBlock.OutOfHomeStatus = outOfHomeStatus == "1" ? true : false;
                string outOfHomeDate = fileHeaderRegisters["OutOfHomeDate"].Value;
                if (!string.IsNullOrEmpty(outOfHomeDate))
                {
                    // Follows the same time-zone rule as the activity timestamps: with a zone id
                    // the date is UTC and is converted to local, otherwise it is local and is
                    // converted to UTC using the server's zone.
                    DateTime ActivationDate =
                        DateTime.ParseExact(outOfHomeDate, "yyMMddHHmmss", CultureInfo.InvariantCulture);
                    if (activityMessageRecord.OutOfHomeBlock.TimeZoneId != null)
                    {
                        activityMessageRecord.OutOfHomeBlock.OutOfHomeUtcTime = ActivationDate;
                        activityMessageRecord.OutOfHomeBlock.OutOfHomeTime = TimeZoneService.UTCtoLocal(ActivationDate, activityMessageRecord.OutOfHomeBlock.TimeZoneId.Value);
                    }
                    else
                    {
                        activityMessageRecord.OutOfHomeBlock.OutOfHomeUtcTime = ActivationDate.ToUniversalTime();
                        activityMessageRecord.OutOfHomeBlock.OutOfHomeTime = ActivationDate;
                    }
                }

                string ooHelements = fileHeaderRegisters["OutOfHomeContent"].Value;

                // OutOfHomeContent holds a hex count, and the bytes it counts follow it directly.
                if (!string.IsNullOrEmpty(ooHelements))
                {
                    FillOHRDetails(ooHelements, fileHeaderRegisters, allBytes, activityMessageRecord);
                }
            }
        }

        /// <summary>
        /// Turns each pair of hex digits into a two-digit decimal string, e.g. 180C1F becomes
        /// 181231. A trailing odd character is ignored, and a pair above hex 63 yields three
        /// digits, as FF gives 255.
        /// </summary>
        private static string ConverHexaDateToDecimalDate(string ohd)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < ohd.Length - 1; i += 2)
            {
                int element = int.Parse(ohd.Substring(i, 2), NumberStyles.AllowHexSpecifier);
                sb.Append(element.ToString("00"));
            }
            return sb.ToString();
        }

        /// <summary>
        /// The whole OutOfHomeContent text is a hex byte count, e.g. 0A gives 10; the bytes are
        /// copied from just past that text, at its group index plus its length.
        /// </summary>
        private static void FillOHRDetails(string ohrs, GroupCollection fileHeaderRegisters, byte[] allBytes, ActivityMessageRecord activityMessageRecord)
        {
            activityMessageRecord.OutOfHomeBlock.OOHCount = int.Parse(ohrs, NumberStyles.HexNumber);
            EnsureWithinBuffer(allBytes, fileHeaderRegisters["OutOfHomeContent"].Index + ohrs.Length, activityMessageRecord.OutOfHomeBlock.OOHCount);
            activityMessageRecord.OutOfHomeBlock.OOHBytes = new byte[activityMessageRecord.OutOfHomeBlock.OOHCount];
            Array.Copy(allBytes, fileHeaderRegisters["OutOfHomeContent"].Index + ohrs.Length, activityMessageRecord.OutOfHomeBlock.OOHBytes, 0, activityMessageRecord.OutOfHomeBlock.OOHCount);
        }

        /// <summary>
        /// Writes a start/end pair, both local and UTC, into the PoSA block when isPosa is true,
        /// and into the record's activity range fields otherwise.
        /// </summary>
        private static void SetDateTimeFieldsByDataType(ActivityMessageRecord activityMessageRecord,
                                                        bool isPosa,
                                                        DateTime localStartTime, 
                                                        DateTime localEndTime,
                                                        DateTime utcStartTime,
                                                        DateTime utcEndTime)
        {
            if (isPosa)
            {
                activityMessageRecord.PosaBlock.FirstPoSaTime = localStartTime;
                activityMessageRecord.PosaBlock.LastPoSaTime = localEndTime;
                activityMessageRecord.PosaBlock.FirstPoSaUtcTime = utcStartTime;
                activityMessageRecord.PosaBlock.LastPoSaUtcTime = utcEndTime;
            }
            else 
            {
                activityMessageRecord.StartDateTime = localStartTime;
                activityMessageRecord.EndDateTime = localEndTime;
                activityMessageRecord.StartDateUtcTime = utcStartTime;
                activityMessageRecord.EndDateUtcTime = utcEndTime;
            }
        }

        /// <summary>
        /// Splits the content into chunks of ActivityRecord.NumberOfBytesInRecord bytes, each
        /// parsed relative to the first activity time with the given offset and zone id, and
        /// returns how many were read; content of three record lengths gives three records.
        /// </summary>
        private static int FillActivities(int fileContentLength, byte[] fileContent, DateTime firstActivityTime, int TimeZoneOffset,
            ref ActivityRecord[] activities, int? timeZoneId)
        {
            // The array size is the content length divided by the record size, rounded down.
            activities = new ActivityRecord[fileContentLength / ActivityRecord.NumberOfBytesInRecord];
            int numberOfRecords = 0;

            using (MemoryStream ms = new MemoryStream(fileContent))
            {
                using (BinaryReader br = new BinaryReader(ms))
                {
                    for (int index = 0; index < fileContentLength; index += ActivityRecord.NumberOfBytesInRecord)
                    {
                        // i is the record number of the chunk that starts at index.
                        int i = index / ActivityRecord.NumberOfBytesInRecord;
                        activities[i] = ActivityRecord.Parse(br.ReadBytes(ActivityRecord.NumberOfBytesInRecord),
                            firstActivityTime, TimeZoneOffset,timeZoneId);
                        _logger.Debug("ParseLogParameters", $"Record #{(i + 1)}: {activities[i]}");
                        numberOfRecords++;
                    }
                }
            }
            return numberOfRecords;
        }
        /// <summary>
        /// Cuts the content section out of allBytes, turns it into activity records ordered by
        /// timestamp, marks the parse successful and updates the shared counters.
        /// </summary>
        private static void HandleCRC(ActivityMessageRecord activityMessageRecord,string allText,  int positionOfContent, string contentLengthString,
            byte[] myMessage, byte[] allBytes)
        {
            // contentLengthString is hex here, unlike the decimal Content-Length header, e.g. 0100
            // gives 256 bytes.
            int contentLength = int.Parse(contentLengthString, NumberStyles.AllowHexSpecifier);
            EnsureWithinBuffer(allBytes, positionOfContent, contentLength);
            byte[] fileContent = new byte[contentLength];
            Array.Copy(allBytes, positionOfContent, fileContent, 0, contentLength);

            ActivityRecord[] activities = null;
            // The first activity time is UTC or local to match how ParseLogParameters read the
            // timestamps, as chosen by GetFirstDatetime.
            int numberOfRecords = FillActivities(contentLength, fileContent,
                GetFirstDatetime(activityMessageRecord), activityMessageRecord.TimeZoneOffset, ref activities,
                activityMessageRecord.TimeZoneId);
            // Take trims the array to the count actually read before sorting by RecordTimeStamp.
            activityMessageRecord.Activities = activities.Take(numberOfRecords).OrderBy(a => a.RecordTimeStamp).ToArray();
            activityMessageRecord.ParsingSuccessful = true;
            // The static counters are cumulative for the process, so TotalMessages and TotalEvents
            // on a record are running totals, not values for this file.
            _totalMessages++;
            activityMessageRecord.TotalMessages = _totalMessages;
            _totalEvents += numberOfRecords;
            activityMessageRecord.TotalEvents = _totalEvents;
            // Totals are logged at info level only when more than 30 seconds have passed since the
            // last report.
            if ((DateTime.Now - _lastReportTime).TotalSeconds > 30)
            {
                _lastReportTime = DateTime.Now;
                _logger.Info("HandleCRC", $"Panel Account Id = {activityMessageRecord.panelAccount}, Total Messages={ _totalMessages}, Total Events={ _totalEvents}");
            }
        }

        /// <summary>
        /// Compares count with buffer.Length - offset rather than offset + count, so a large
        /// declared length cannot overflow the check. With 100 bytes, offset 90 and count 20
        /// throws, while offset 100 and count 0 passes.
        /// </summary>
        private static void EnsureWithinBuffer(byte[] buffer, int offset, int count)
        {
            if (offset < 0 || count < 0 || offset > buffer.Length || count > buffer.Length - offset)
            {
                throw new InvalidDataException($"Declared length {count} at offset {offset} exceeds the {buffer.Length} bytes received.");
            }
        }

        /// <summary>
        /// Returns the UTC start when a zone id is known and the local start otherwise, mirroring
        /// the two branches in ParseLogParameters.
        /// </summary>
        private static DateTime GetFirstDatetime(ActivityMessageRecord activityMessageRecord)
        {
            return activityMessageRecord.TimeZoneId != null ? activityMessageRecord.StartDateUtcTime :
                activityMessageRecord.StartDateTime;
        }

        /// <summary>
        /// Writes the raw bytes to logs\Activities beside the executing assembly, in a file named
        /// by the current time to the second; a failed write is only logged at debug level.
        /// </summary>
        private static void SaveBufferToFile(byte[] allBytes)
        {
            FileInfo fileInfo = new FileInfo(Assembly.GetExecutingAssembly().Location);
            string logFolder = $@"{fileInfo.Directory?.ToString()}\logs\Activities";
            Directory.CreateDirectory(logFolder);
            string s = logFolder + @"\" + DateTime.Now.ToString("yyyyMMddHHmmss") + "_debug_activity_file.bin";
            try
            {
                using (FileStream fs = File.Create(s))
                {
                    using (BinaryWriter writer = new BinaryWriter(fs))
                    {
                        writer.Write(allBytes);
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Debug(nameof(SaveBufferToFile), "Error! writing binary activity to file: " + s + " " + ex);
            }
        }

    }

}
