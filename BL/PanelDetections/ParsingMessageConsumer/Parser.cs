/*
 * Turns panel messages into database rows and broker messages. Parse handles raw bytes. Alerts go
 * through HandleAlertMessage and are published as alert payloads. Activity files go through
 * HandleActivity into CpDataCls/ActvtDataCls arrays, and DataPrsrCls is the fallback only when
 * ParseV1Data returns false. ParserSaveActivitiesData builds the same arrays from an already
 * decoded payload. Every path ends in Save2Db, which resolves the panel in CpTbl, handles
 * duplicates, bypass and data-loss periods, then bulk inserts activities and PoSA records and
 * publishes alerts. The shared connection in cDbConnett must be opened by Parser_Connect before
 * these methods run, and each public entry method closes it in its finally block.
 */
using BL.PanelDetections.Alert;
using BL.PanelDetections.PostponedEventConsumer;
using LORRITOR.TimeZone;
using LORRITOR.Zeus.Core.Model.Enums;
using ServiceBroker.Infrastructure;
using ServiceBroker.Infrastructure.Cache;
using ServiceBroker.Infrastructure.Interfaces;
using ServiceBroker.Infrastructure.Interfaces.Payloads;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using WeR.Infrastructure;
using WeR.Infrastructure.Configuration;
using WeR.Infrastructure.Entites.Panel;
using WeR.Infrastructure.Entites.TimeZone;
using WeR.Infrastructure.Enums;
using WeR.Infrastructure.Enums.Adl;
using WeR.Infrastructure.Enums.AdlEventModel;
using WeR.Infrastructure.Infrastructure.Ioc;
using WeR.Infrastructure.Interfaces;
using WeR.Infrastructure.Interfaces.AdlEventModel;
using WeR.Infrastructure.Interfaces.Device;
using WeR.Infrastructure.Interfaces.Extensions;
using WeR.Infrastructure.Interfaces.Helpers;
using WeR.Infrastructure.Interfaces.Notification;
using WeR.Infrastructure.Interfaces.Notifies;
using WeR.Infrastructure.Interfaces.Panel;
using WeR.Infrastructure.Interfaces.ServerEvent;
using WeR.Infrastructure.Interfaces.TimeZone;
using WeR.Infrastructure.Interfaces.Vendors;
using WeR.Infrastructure.Logging;
using WeR.Infrastructure.Logging.Entites;
using WeR.Infrastructure.PayloadPublisher;

namespace BL.PanelDetections.ParsingMessageConsumer
{
    /// <summary>
    /// An instance keeps its current database connection and the two bulk insert retry counters in
    /// fields, so every call made on one instance shares that state.
    /// </summary>
    public class Parser : IDisposable
    {
        /// <summary>
        /// All collaborators are resolved from IocManager by field initializers, so each new Parser
        /// resolves them once, when it is constructed.
        /// </summary>
        private readonly IServerMessageBuilder _serverMessageBuilder = IocManager.Instance.Resolve<IServerMessageBuilder>();
        private readonly IServerMessagePayloadFactory _serverMessagePayloadFactory = IocManager.Instance.Resolve<IServerMessagePayloadFactory>();
        private readonly IPayloadPublisher _payloadPublisher = IocManager.Instance.Resolve<IPayloadPublisher>();
        private readonly IVendorsDal _vendorsDal = IocManager.Instance.Resolve<IVendorsDal>();
        private readonly ITimeZoneEventHandler _timeZoneEventHandler = IocManager.Instance.Resolve<ITimeZoneEventHandler>();
        private readonly IDevicesDataManagerAdl _devicesDataManagerAdl = IocManager.Instance.Resolve<IDevicesDataManagerAdl>();

        /// <summary>
        /// These counters are not readonly. Each failed bulk insert decrements them and nothing
        /// here restores them, so with the default of 2 an instance gets one retry in total for
        /// each kind of insert.
        /// </summary>
        private Int32 _activityBulkInsertRetries = Config.GetSettingByKey<Int32>("ActivityBulkInsertRetries", 2);
        private Int32 _poSaBulkInsertRetries = Config.GetSettingByKey<Int32>("PoSaBulkInsertRetries", 2);
        /// <summary>
        /// Wait, in milliseconds, before a failed bulk insert is attempted again; the default is
        /// 500.
        /// </summary>
        private readonly Int32 _bulkInsertRetryIntervalMs = Config.GetSettingByKey<Int32>("BulkInsertRetryIntervalMs", 500);
        /// <summary>
        /// When true, a failed bulk insert writes .txt, .err and .xml copies of its data and
        /// exception into a "temp" folder under the working directory.
        /// </summary>
        private readonly Boolean _enableExtraLoggingOfActivitynPosaData = Config.GetSettingByKey<Boolean>("EnableExtraLoggingOfActivitynPosaData", false);

        private readonly INotifyPanelMessageArrivedHandler _notifyPanelMessageArrivedHandler = IocManager.Instance.Resolve<INotifyPanelMessageArrivedHandler>();
        private readonly IDateTimeProviderDataAccess _dateTimeProviderDataAccess = IocManager.Instance.Resolve<IDateTimeProviderDataAccess>();
        private readonly PostponedEventMessageHelper _postponedEventMessageHelper = new PostponedEventMessageHelper();

        /// <summary>
        /// Values sent as PushConfigState after a configuration file download: 4 after success, 3
        /// after any failure other than a firmware mismatch.
        /// </summary>
        private const Int32 PUSH_CNFIG_STATE_DONE = 4;
        private const Int32 PUSH_CNFIG_STATE_ERROR = 3;

        /// <summary>
        /// Number of hours into the future that an activity date may lie before the legacy insert
        /// path rejects it, when the validity check is enabled.
        /// </summary>
        private const Int32 INVALID_DT_OFFSET = 10;
        /// <summary>
        /// Added to the panel device id to form ActvtDevId when a record's device type is 0; for
        /// example, panel device 7 becomes 107.
        /// </summary>
        private const Int32 NON_ADL_DV_GRP_OFFSET = 100;
        /// <summary>
        /// Minutes added to the published log time of an "ALC" alert whose first parameter is "1".
        /// </summary>
        private const Int32 ACTVT_LOG_DLY = 3;

        /// <summary>
        /// Defaults to true. When it is on and Save2Db has an event message, the file is registered
        /// through IPanelDataFileHandler, and a file whose identifier was already stored is
        /// dropped.
        /// </summary>
        private readonly Boolean _enableActivitiesFileUniquenessCheck = ConfigurationReaderHandler.Instance.GetValue<Boolean>(WeR.Infrastructure.EnvironmentVariables.EnvironmentVariableTypesEnum.PanelDectionsEnableActivitiesFileUniquenessCheck, true);
        /// <summary>
        /// Defaults to false. Only the row-by-row insert path in Save2Db reads it, to reject
        /// records outside the cutoff-to-future window.
        /// </summary>
        private readonly Boolean _enableDataValidityCheck = ConfigurationReaderHandler.Instance.GetValue<Boolean>(WeR.Infrastructure.EnvironmentVariables.EnvironmentVariableTypesEnum.PanelDetectionsEnableDataValidityCheck, false);

        /// <summary>
        /// Connection string used by SqlBulkCopy in both bulk insert methods, separately from the
        /// ParserDbCls connection.
        /// </summary>
        private readonly String CONECTION_STRING =  ConfigurationReaderHandler.Instance.GetValue<String>(WeR.Infrastructure.EnvironmentVariables.EnvironmentVariableTypesEnum.PanelDetectionsConnectionString);
        private readonly IPanelsDataManagerAdl _panelsDataManagerAdl = IocManager.Instance.Resolve<IPanelsDataManagerAdl>();
        private readonly IResidentHourlyStepRecordHandler _residentHourlyStepRecordHandler = IocManager.Instance.Resolve<IResidentHourlyStepRecordHandler>();
        private readonly IResidentHourlyEpaComplianceRecordsHandler _residentHourlyEpaComplianceRecordsHandler = IocManager.Instance.Resolve<IResidentHourlyEpaComplianceRecordsHandler>();
        private readonly INotificationEventHandler _notificationEventHandler = IocManager.Instance.Resolve<INotificationEventHandler>();
        
        #region Private data members

        private readonly Logger _logger = new Logger(typeof(Parser), WeRLogicalUnit.PanelDetectionsParsingMessageServiceComunication);
        /// <summary>
        /// Current connection used by Save2Db and the helpers. Parser_Connect replaces it, and
        /// HandleActivity closes and reopens it before saving.
        /// </summary>
        private ParserDbCls cDbConnett;
        private String allText = "";
        /// <summary>
        /// Member names are used through ToString() as DataTable names and as SqlBulkCopy
        /// destination tables, so renaming a member changes the table that is written.
        /// </summary>
        public enum ActivitiesRepository
        {
            ActivitiesGate01
            ,
            RawActivities
            ,
            PoSAGate01
            ,
            BedSensorActivitiesGate01
        }
        /// <summary>
        /// Per-instance identifier placed in dump file names, so two Parser instances writing
        /// failure dumps for the same panel and table use different files.
        /// </summary>
        private readonly String instanceGuid = Guid.NewGuid().ToString();
        /// <summary>
        /// Event codes read once per process by the static constructor. HandleAlertMessage
        /// acknowledges alerts with these codes and does nothing more with them.
        /// </summary>
        private static readonly HashSet<EHCP_EVENT> FilteredEvents;
        #endregion

        #region Constructor

        /// <summary>
        /// Parses a comma-separated list of EHCP_EVENT names. Each entry is trimmed, and entries
        /// that Enum.TryParse rejects are skipped without a log. For example, " X , Y" tries "X"
        /// and "Y". Because Enum.TryParse also accepts numeric strings, a number in the list adds
        /// that enum value.
        /// </summary>
        static Parser()
        {
            FilteredEvents = new HashSet<EHCP_EVENT>();
            var value = ConfigurationReaderHandler.Instance.GetValue<string>(WeR.Infrastructure.EnvironmentVariables.EnvironmentVariableTypesEnum.PanelDetectionsFilteredEvents);
            if (!string.IsNullOrEmpty(value))
            {
                EHCP_EVENT resultAsEnum;
                foreach (var @event in value.Split(','))
                {
                    if (Enum.TryParse(@event.Trim(), out resultAsEnum))
                    {
                        FilteredEvents.Add(resultAsEnum);
                    }
                }
            }
        }

        #endregion

        #region public methods

        /// <summary>
        /// Public method for saving activities data.
        /// </summary>
        /// <param name="messagePayload">The payload containing the activities data.</param>
        public void ParserSaveActivitiesData(IActivitiesServerMessagePayload messagePayload)
        {
            // Builds one CpDataCls from an already decoded activities payload and sends it to
            // Save2Db without an event message. Save2Db therefore skips the file uniqueness,
            // bypass, supervision, file-loss and out-of-home steps for this path.
            try
            {
                // The connection opened here is closed by the finally block whether or not the
                // save succeeds.
                Parser_Connect();

                // Only slot 0 is filled. Save2Db loops while i < Length - 1, so with a length of 2
                // it visits index 0 alone; a length of 1 would make it process nothing.
                CpDataCls[] localCpData = new CpDataCls[2];
                // Activities without their own date take the server's current local time as
                // dActvtDt and current UTC as DateTimeUtc.
                DateTime today = DateTimeService.Get(DateTimeProviderTypeEnum.Local).Value;
                DateTime localUtc = DateTimeService.Get(DateTimeProviderTypeEnum.UTC).Value;
                localCpData[0] = new CpDataCls
                {
                    dDateTime = localUtc,
                    ErrorState = ErrorStates.NO_ERROR,
                    sCpAccount = messagePayload.PanelSerial
                };

                var cpDataList = new List<ActvtDataCls>();
                // Records are ordered by their Order field before being stored, so the rows keep
                // that sequence in the bulk insert.
                foreach (var activity in messagePayload.Activities.OrderBy(o => o.Order))
                {
                    // Device type, signal, panel device and temperature are narrowed to Int16, the
                    // type of the ActvtDataCls fields.
                    var cpData = new ActvtDataCls
                    {
                        dActvtDt = activity.ActivityDate ?? today,
                        DateTimeUtc = activity.ActivityDate ?? localUtc,
                        iDevTypeId = (Int16)activity.DeviceTypeId,
                        iSigId = (Int16)activity.SigId,
                        iCpDvId = (Int16)activity.PanelDeviceId,
                        iTemprtr = (Int16)activity.Temperature
                    };
                    cpDataList.Add(cpData);
                }
                localCpData[0].cActvtData = cpDataList.ToArray();

                var prsePayload = new DataPrsrCls(localCpData);

                // With no version numbers given, Save2Db only looks up or creates the panel and
                // does not update its software version.
                Save2Db(ref prsePayload, null, null, null, null, null, messagePayload.PanelSerial, null);
            }
            catch (Exception ex)
            {
                // The wrapped exception reaches the caller, unlike Parse, which logs and swallows
                // its errors.
                throw new Exception("Bubble Up exception to generate NACK to RMQ - ParserSaveActivitiesData " + ex.Message, ex);
            }
            finally
            {
                this.Parser_Close();
            }
        }


        /// <summary>
        /// Parse
        /// </summary>
        /// <param name="data">The data to parse</param>
        /// <param name="isAlert">true if the message is an alert, false if this is an activity message</param>
        public void Parse(Byte[] data, Boolean isAlert)
        {
            // Entry point for raw panel messages. The V1 parser is tried first, and the
            // DataPrsrCls parser runs only when V1 returns false, either because it threw, did not
            // parse the data, or received a dump event.
            try
            {
                Parser_Connect();

                // Clears the log4net nested diagnostic context, so context pushed while handling
                // an earlier message on this thread does not appear in this message's logs.
                log4net.NDC.Clear();

                if (!ParseV1Data(data, isAlert))
                {
                    // The fallback parser reports its own ErrorState, and its result is saved only
                    // when that state is NO_ERROR.
                    DataPrsrCls pPrsr = new DataPrsrCls(data, isAlert);
                    if (_logger.DefaultLoggerDebugMode)
                    {
                        _logger.Debug("Parse", $"Data Not handled by V1Parser. Parser return code :{pPrsr.ErrorState}");
                    }
                    if (pPrsr.ErrorState == ErrorStates.NO_ERROR)
                    {
                        // The fallback path passes no event message and no versions, and takes the
                        // account from the first CpData entry.
                        this.Save2Db(ref pPrsr, null, accuont: pPrsr.cCpData[0].sCpAccount);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown, so a failed parse is not reported to the
                // caller.
                _logger.Error(ex, "ParserService.Parser");
            }
            finally
            {
                this.Parser_Close();
            }

        }

        /// <summary>
        /// parseV1Data
        /// </summary>
        /// <param name="data">Byte array</param>
        /// <returns>True on successful parsing</returns>
        public Boolean ParseV1Data(Byte[] data, Boolean isAlert)
        {            
            // Returns true when an alert was handled or an activity file was passed to
            // HandleActivity. An exception is logged and yields false, which sends Parse to the
            // fallback parser.
            Boolean retVal = false;
            try
            {
                if (isAlert)
                {
                    retVal = HandleAlertMessage(data);
                }
                else
                {
                    ParseV1Events parserObj = new ParseV1Events();
                    ActivityMessageRecord activityMessageRecord = parserObj.ParseBytes(data);

                    // Out-of-home records are decoded into the message record here, before
                    // HandleActivity, so Save2Db later finds OOHRecords already filled.
                    if (activityMessageRecord.OutOfHomeBlock.OutOfHomeStatus != null)
                    {
                        HandleOutOfHome(activityMessageRecord);
                    }

                    // PoSA handling through ExpressADL runs whether or not the activity parse
                    // succeeded.
                    var expressADL = new ExpressADL(parserObj);
                    expressADL.HandlePosaMessage();

                    // A file carrying PoSA data is still saved when its activity block failed to
                    // parse.
                    if (activityMessageRecord.ParsingSuccessful || activityMessageRecord.PosaBlock.HasPoSA)
                    {
                        HandleActivity(activityMessageRecord);
                        retVal = true;
                    }
                    else
                    {
                        retVal = false;
                    }
                }                    
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "parseV1Data");
            }

            return retVal;
        }

        /// <summary>
        /// Collects the file's own time, the start of its activities when there are any, and its
        /// first PoSA time when there is PoSA data, then returns the pair with the smallest
        /// PanelTime. For example, times of 10:00, 09:40 and 09:55 yield the 09:40 pair. The list
        /// always holds at least the file time, so the result is never the default value.
        /// </summary>
        private TimeInfo GetEarliestEnttityTimeInFile(ActivityMessageRecord eventsMessage)
        {
            TimeInfo retVal = default(TimeInfo);
            List<TimeInfo> dates = new List<TimeInfo>();
            dates.Add(new TimeInfo
            {
                PanelTime = eventsMessage.FilePanelTime,
                PanelUtcTime = eventsMessage.FilePanelUtcTime
            });

            if (eventsMessage.Activities != null && eventsMessage.Activities.Any())
            {
                dates.Add(new TimeInfo
                {
                    PanelTime = eventsMessage.StartDateTime,
                    PanelUtcTime = eventsMessage.StartDateUtcTime
                });
            }

            if (eventsMessage.PosaBlock.HasPoSA)
            {
                dates.Add(new TimeInfo
                {
                    PanelTime = eventsMessage.PosaBlock.FirstPoSaTime,
                    PanelUtcTime = eventsMessage.PosaBlock.FirstPoSaUtcTime
                });
            }

            retVal = dates.OrderBy(o => o.PanelTime).FirstOrDefault();

            return retVal;
        }

        /// <summary>
        /// Runs only when the file reports that an earlier file was lost. It records a data-lost
        /// period from the latest stored detection to the earliest time in this file, with the
        /// period type mapped from the kind of loss.
        /// </summary>
        private void HandleActivityFileLoss(Int32 panelId, ActivityMessageRecord eventsMessage, TimeInfo earliestEntityTimeInFile)
        {
            if (eventsMessage.PreviousFileLost != ActivityFileLossTypes.None)
            {
                var dataLostManager = IocManager.Instance.Resolve<IDataLostHanlder>();
                //Find latest point in CP's data
                var previousDataLostPeriod = _panelsDataManagerAdl.GetPanelLatestDataLostPeriod(panelId);
                // An open Estimated period belongs to the bypass or supervision handling, so no
                // separate file-loss period is added over it.
                if (previousDataLostPeriod != null && (previousDataLostPeriod.Ended == null && previousDataLostPeriod.RowType == DataLostPeriodTypes.Estimated))
                {
                    // OK - we are checking - aboce - for the forced activity file - NOT missing activity file
                    return;
                }
                else
                {
                    var latestDetectionForPanel = dataLostManager.GetLatestDetectionForPanel(panelId);
                    // Both the local and UTC latest detection times are required; without them no
                    // period is recorded.
                    if (latestDetectionForPanel != null && latestDetectionForPanel.maxLocalTime != null && latestDetectionForPanel.maxUtcTime != null)
                    {                        
                        dataLostManager.HandleDataLostStartToEnd(panelId, latestDetectionForPanel.maxLocalTime.Value, latestDetectionForPanel.maxUtcTime.Value, earliestEntityTimeInFile.PanelTime, earliestEntityTimeInFile.PanelUtcTime, ActivityFileLossTypesExtenders.ToDataLostPeriodTypes(eventsMessage.PreviousFileLost));
                    }
                }
            }
        }

        /// <summary>
        /// Decodes the out-of-home bytes as 7-byte records: year, month, day, hours, minutes and
        /// seconds, then a flag byte. A non-zero flag means the subject is out of home. The array
        /// holds Length / 7 entries; a 15-byte input gives 2 entries, but the loop also reads at
        /// index 14, gets 1 byte and throws ArgumentException.
        /// </summary>
        private static void HandleOutOfHome(ActivityMessageRecord activityMessageRecord)
        {
            if(activityMessageRecord.OutOfHomeBlock.OOHBytes != null)
            {
                var result = new WeR.Infrastructure.Interfaces.Panel.OOHData[activityMessageRecord.OutOfHomeBlock.OOHBytes.Length / 7];

                using (var memStream = new MemoryStream(activityMessageRecord.OutOfHomeBlock.OOHBytes))
                using (var binaryReader = new BinaryReader(memStream))
                {
                    for (var index = 0; index < activityMessageRecord.OutOfHomeBlock.OOHBytes.Length; index = index + 7)
                    {
                        var resultLocation = index / 7;

                        var data = binaryReader.ReadBytes(7);

                        var temp = new WeR.Infrastructure.Interfaces.Panel.OOHData();

                        if (data.Length != 7)
                        {
                            throw new ArgumentException($"Unexpected number of bytes. Expected: {7}, received: {data.Length}");
                        }

                        temp.Year = data[0];
                        temp.Month = data[1];
                        temp.Day = data[2];
                        temp.Hours = data[3];
                        temp.Minutes = data[4];
                        temp.Seconds = data[5];
                        temp.IsOutOfHome = Convert.ToBoolean(data[6]);

                        DateTime localTimeForUtcStamp = default(DateTime);

                        // Without a panel time zone, local time is the record's UTC stamp moved
                        // by the file's offset from UTC, as for the activity records.
                        if (activityMessageRecord.TimeZoneId != null)
                        {
                            localTimeForUtcStamp = TimeZoneService.UTCtoLocal(temp.UtcDateTime, activityMessageRecord.TimeZoneId.Value);
                        }
                        else
                        {
                            // For example, an offset of 120 minutes turns a 08:00 UTC stamp into
                            // 10:00 local.
                            localTimeForUtcStamp = temp.UtcDateTime.AddMinutes(activityMessageRecord.TimeZoneOffset);
                        }

                        temp.LocalDateTime = localTimeForUtcStamp;

                        result[resultLocation] = temp;
                    }
                }

                // SaveOutOfHomeRecords prefers this record list over the block's single
                // OutOfHomeTime state whenever the list is non-empty.
                activityMessageRecord.OutOfHomeBlock.OOHRecords = result;
            }            
        }

        /// <summary>
        /// Doubles every single quote so the value can sit inside a quoted SQL literal; for
        /// example, ab'c becomes ab''c. A null value stays null.
        /// </summary>
        private static String EscapeSqlLiteral(String value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Looks up the file identifier in ProcFilesTbl and inserts it with the current UTC time
        /// when it is absent. Returns true only when the identifier already existed, so the first
        /// call for a file returns false and later calls return true. Any exception is logged and
        /// returns true, so a failed lookup is treated as already saved.
        /// </summary>
        private Boolean IsAlrdSved(ref ParserDbCls cDbConnett, String sUniqueFileId)
        {
            Boolean retVal = false;
            try
            {
                Int32 iInsertedId = 0;
                iInsertedId = cDbConnett.GetId("[ProcFilesTbl]", "[iProcFileId]", "[sProcFile]='" + EscapeSqlLiteral(sUniqueFileId) + "'");
                if (iInsertedId == 0)
                {
                    cDbConnett.Insert("[ProcFilesTbl]", "[sProcFile],[dProcFileDt]", "'" + EscapeSqlLiteral(sUniqueFileId) + "','" + DateTimeService.Get(DateTimeProviderTypeEnum.UTC).Value.ToString("yyyy-MM-dd HH:mm:ss") + "'", "[iProcFileId]");
                }
                retVal = (iInsertedId != 0);
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "IsAlrdSved");
                retVal = true;
            }
            return retVal;
        }

        /// <summary>
        /// saveV1AlertToDB
        /// </summary>
        /// <param name="alertMsg">The alert message</param>
        /// <param name="rawMsg">The raw message</param>
        /// <returns>True on successful save, v false otherwise</returns>
        private Boolean SaveV1AlertToDb(IAlertMsg alertMsg, String rawMsg)
        {
            Boolean retVal = false;
            try
            {
                // This method does not write alerts through cDbConnett. The connection is used
                // only for the bypass check, and the alert itself is published through
                // BuildAndPublishAlertMessage.
                Int32 panelId = alertMsg.PanelId;

                // Low-activity and possible-fall alerts from bypassed panels are dropped but
                // reported as handled (true), so Parse does not hand them to the fallback parser.
                if (alertMsg.SpecificEvent is EHCP_EVENT_LOW_ACTIVITY_ALERT || alertMsg.SpecificEvent is EHCP_EVENT_POSSIBLE_FALL_ALERT)
                {
                    if (cDbConnett.IsBypass(panelId))
                    {
                        if (_logger.DefaultLoggerDebugMode)
                        {
                            _logger.Debug("saveV1AlertToDB", $"{(alertMsg.SpecificEvent is EHCP_EVENT_LOW_ACTIVITY_ALERT ? "Low activity" : "Possible fall")} event droped. Account {alertMsg.panelAccount} is bypassed.");
                        }
                        return true;
                    }
                }

                if (IsNeedToDropEventSendToAlertHandler(alertMsg))
                {
                    return true;
                }

                // Published with five empty parameters, state 0 and type "EHCPV"; the raw text and
                // the parsed message travel in the payload.
                Int32?[] paramList = new Int32?[5];
                BuildAndPublishAlertMessage(panelId, alertMsg.SpecificEvent.deviceNumber, alertMsg.PanelTime, alertMsg.ServerTime, "EHCPV", paramList, 0, rawMsg, alertMsg);
                retVal = true;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "saveV1AlertToDB");
                retVal = false;
            }

            return retVal;
        }

        /// <summary>
        /// Resolves every IEventToAlertHandlerFilter and returns true at the first one that asks to
        /// filter. With no registered filters, nothing is dropped.
        /// </summary>
        private Boolean IsNeedToDropEventSendToAlertHandler(IAlertMsg alertMsg)
        {
            Boolean retVal = false;
            var iList = IocManager.Instance.ResolveAll<IEventToAlertHandlerFilter>();
            foreach (var item in iList)
            {
                if (item.IsNeedToFilter(alertMsg))
                {
                    return true;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Builds an alert payload and publishes it through the "Parser" publisher proxy, which is
        /// disposed afterwards. The call blocks on Publish(...).Result, and the publish result is
        /// not inspected.
        /// </summary>
        public void BuildAndPublishAlertMessage(Int32 iCpId, Int32 iDevId, DateTime dTime, DateTime dLogTime, String iType, Int32?[] iParams, Int32 iState, String originalMsg, IAlertMsg parsedMessage)
        {
            using (var publisher = ServiceBrokerCache.Instance.GetPublisherProxy("Parser"))
            {
                IAlertRtProcServerMessagePayload alertMessagePayload = this._serverMessagePayloadFactory.Build<IAlertRtProcServerMessagePayload>();
                alertMessagePayload.iCpId = iCpId;
                alertMessagePayload.iDevId = iDevId;
                alertMessagePayload.dTime = dTime;
                alertMessagePayload.dLogTime = dLogTime;
                alertMessagePayload.iType = iType;
                alertMessagePayload.iState = iState;
                alertMessagePayload.originalMsg = originalMsg;

                
                // Up to five parameters are copied and missing slots become null. For example, a
                // 3-element array leaves iParam4 and iParam5 null; elements beyond the fifth are
                // ignored.
                Int32 iParamCount = iParams!= null ? iParams.Count() : 0;

                alertMessagePayload.iParam1 = iParams == null || iParamCount < 1 ? default(Int32?) : iParams[0];
                alertMessagePayload.iParam2 = iParams == null || iParamCount < 2 ? default(Int32?) : iParams[1];
                alertMessagePayload.iParam3 = iParams == null || iParamCount < 3 ? default(Int32?) : iParams[2];
                alertMessagePayload.iParam4 = iParams == null || iParamCount < 4 ? default(Int32?) : iParams[3];
                alertMessagePayload.iParam5 = iParams == null || iParamCount < 5 ? default(Int32?) : iParams[4];

                alertMessagePayload.HealthCareEventsMessage = parsedMessage;


                IServerMessage message = this._serverMessageBuilder.Build(alertMessagePayload);

                var pubSuccess = publisher.Publish(message).Result;
            }
        }

        private void Save2Db(ref DataPrsrCls pPrsr, ActivityMessageRecord eventMessage, Int32? majorVersion = null, Int32? minorVersion = null, Int32? microVersion = null, Boolean? shouldAnalyze = null, String accuont = null, String fileIdent = null)
        {
            // Common save path. It finds or creates the panel in CpTbl and raises its software
            // version when the incoming one is higher, then stamps the time the activity file was
            // received. For event messages it also handles duplicate files, bypass, supervision
            // and file-loss periods. Then it saves out-of-home data and, for each error-free
            // CpData entry, PoSA records, activities and alerts. bTmp and ActvtLast carry state
            // across records of the row-by-row path.
            Boolean bTmp = true;
            DateTime endDate = new DateTime(2001, 1, 1);

            Double dDuration = 0;

            PanelInfo panelInfo = null;

            ActvtDataCls ActvtLast = null;
            

            Int32 iCpId = 0;
            Int32? panelFileId = null;
            // Read on every call; the default of true selects the bulk insert path over the
            // row-by-row inserts.
            Boolean bUseNewInsertMethod = Config.GetSettingByKey<Boolean>("UseNewInsertMethod", true);
            _logger.Info("Save2Db", $"Panel Account={accuont} \n");

            //check reporting panel
            panelInfo = cDbConnett.GetInfo("CpTbl", "CpId, MajorSoftwareVersion, MinorSoftwareVersion, MicroSoftwareVersion", $"Account = '{EscapeSqlLiteral(accuont)}'");
            // A missing panel is inserted, and the new CpId returned by Insert becomes iCpId for
            // everything below.
            if (panelInfo == null)
            {
                _logger.Error(new Exception($"Panel Account={accuont} Is missing in CpTbl !!!!!!!!!!!\n"), "Save2Db");
                _logger.Info("Save2Db", $"Found new Panel!! Account={accuont} (triggered by detection)\n");

                // The model of eventMessage gives the service package; without one it is None.
                if (majorVersion == null)
                {
                    iCpId = cDbConnett.Insert("CpTbl", "Account,ControlPanelServicePackageId", "'" + EscapeSqlLiteral(accuont) + "'," + (eventMessage?.model ?? (int)PanelServicePackages.None), "CpId");
                }
                else
                {
                    // This branch reads eventMessage.model directly. Among the callers here, only
                    // HandleActivity passes versions, and it always passes its message too.
                    iCpId = cDbConnett.Insert("CpTbl", "Account, MajorSoftwareVersion, MinorSoftwareVersion, MicroSoftwareVersion,ControlPanelServicePackageId",
                        "'" + EscapeSqlLiteral(accuont) + "'," +
                        "'" + majorVersion + "'," +
                        "'" + minorVersion + "'," +
                        "'" + microVersion + "'," +
                        eventMessage.model,
                        "CpId");
                }
            }
            else
            {
                Boolean isHigherMajorVersion;
                Boolean isHigherMinorVersion;
                Boolean isHigherMicroVersion;

                iCpId = panelInfo.getId();

                // A partial version is never stored; all three parts are needed before any
                // comparison is made.
                if (majorVersion == null || minorVersion == null || microVersion == null)
                {
                    if (_logger.DefaultLoggerDebugMode)
                    {
                        _logger.Debug("Save2Db", "Nothing to update");
                    }
                }
                else
                {
                    // Compares versions part by part. For example, stored 2.5.9 against incoming
                    // 2.6.0 updates the row because the majors match and 6 > 5. Incoming 1.9.9
                    // against stored 2.0.0 updates nothing.
                    isHigherMajorVersion = majorVersion > panelInfo.getMajor();
                    isHigherMinorVersion = (majorVersion == panelInfo.getMajor() ? minorVersion > panelInfo.getMinor() : false); 
                    isHigherMicroVersion = (majorVersion == panelInfo.getMajor() ? (minorVersion == panelInfo.getMinor() ? microVersion > panelInfo.getMicro() : false) : false);

                    if ((isHigherMajorVersion == true) ||
                        (isHigherMinorVersion == true) ||
                        (isHigherMicroVersion == true))
                    {

                        cDbConnett.UpdateTbl("CpTbl",
                            "MajorSoftwareVersion=" + majorVersion +
                            ", MinorSoftwareVersion=" + minorVersion +
                            ", MicroSoftwareVersion=" + microVersion,
                            "Account = '" + EscapeSqlLiteral(accuont) + "'");
                        if (_logger.DefaultLoggerDebugMode)
                        {
                            _logger.Debug("Save2Db", "Panel version updated");
                        }
                    }
                    else
                    {
                        _logger.Info("Save2Db", "Panel has the latest version. ID= " + iCpId);
                    }
                }
            }

            //update activity file last received utc
            DateTime activityFileReceviedUtcTime = DateTimeService.Get(DateTimeProviderTypeEnum.UTC).Value;
            // Stamped before the duplicate and bypass checks, so a file that is later dropped
            // still counts as received.
            _panelsDataManagerAdl.UpdateLastActivityFileReceivedUtcInCpTbl(iCpId, activityFileReceviedUtcTime );

            //check whether activities file uniqueness check is enabled
            if (_enableActivitiesFileUniquenessCheck && eventMessage != null)
            {
                //check whether the file already exists in db and save it to high scale repository to assert uniqueness
                var fileSaveResult = CheckAndSaveFile(iCpId, accuont, fileIdent, eventMessage.ByteContent , activityFileReceviedUtcTime);

                //keep the panel file id in order to set it for all items saved from activity file
                panelFileId = fileSaveResult.FileId;

                // Duplicates are dropped only when the file has a non-empty identifier. Returning
                // here skips bypass handling, out-of-home data and every insert.
                if (!String.IsNullOrEmpty(fileIdent) && fileSaveResult.IsFileExisted)
                {
                    _logger.Warn("Save2Db", $"Duplicate activity file! ignore it. sFileIdent={fileIdent}");
                    return;
                }
            }
            //if panel is bypassed save the supervision lost on this batch and exit
            if (eventMessage != null)
            {
                var earliestEntityTimeInFile = GetEarliestEnttityTimeInFile(eventMessage);
                // For a bypassed panel, an Estimated data-lost period is opened and no data from
                // the file is saved.
                if (cDbConnett.IsBypass(iCpId))
                {
                    SaveSupervisionLost(iCpId, earliestEntityTimeInFile.PanelTime, earliestEntityTimeInFile.PanelUtcTime);
                    _logger.Warn("Save2Db", $"Acount :{accuont} is bypassed");
                    return;
                }

                // Must run before HandleActivityFileLoss. That method reads the same latest period
                // and returns early while it is still open and of type Estimated.
                CheckAndCloseSupervisionLost(iCpId, earliestEntityTimeInFile.PanelTime, earliestEntityTimeInFile.PanelUtcTime);

                HandleActivityFileLoss(iCpId, eventMessage, earliestEntityTimeInFile);
            }

            if (eventMessage != null && eventMessage.OutOfHomeBlock != null && eventMessage.OutOfHomeBlock.HasOOH)
            {
                eventMessage.OutOfHomeBlock.PanelId = iCpId;
                // The panel id is set on the block first, because the out-of-home handler receives
                // only the block.
                SaveOutOfHomeRecords(eventMessage.OutOfHomeBlock);
            }

            // Stops one short of the array length. The callers build two-slot arrays with only
            // index 0 filled, so only index 0 is processed.
            for (Int32 i = 0; i < pPrsr.cCpData.Length - 1; i++)
            {
                if (pPrsr.cCpData[i] != null)
                {
                    //If file ok
                    if (pPrsr.cCpData[i].ErrorState == ErrorStates.NO_ERROR)
                    {
                        if (pPrsr.cCpData[i].cPoSAData != null)
                        {
                            // PoSA records go to the PoSA table before the activities, and each
                            // record carries the file id on its start or end side.
                            PoSABulkInsert(iCpId, pPrsr.cCpData[i].cPoSAData, ActivitiesRepository.PoSAGate01.ToString(), panelFileId);
                        }
                        //Sets the start date as current date - 150 minutes
                        var cutoffDate = DateTime.Now.AddMinutes(-150);

                        //Check if we have reccords
                        if (pPrsr.cCpData[i].cActvtData != null)
                        {
                            if (bUseNewInsertMethod)
                            {
                                //filter accelerometer activities (device type 21)
                                ActvtDataCls[] activities = pPrsr.cCpData[i].cActvtData.ToList().Where(o => o != null && o.iDevTypeId != 21).ToArray();
                                ActvtDataCls[] bedActivities = pPrsr.cCpData[i].cActvtData.ToList().Where(o => o != null && o.iDevTypeId == 21).ToArray();


                                // Only an explicit ShouldAnalyze of false sends activities to
                                // RawActivities; null or true uses ActivitiesGate01.
                                if (pPrsr.cCpData[i].ShouldAnalyze != null && !pPrsr.cCpData[i].ShouldAnalyze.Value)
                                {
                                    ActivityBulkInsert(iCpId, activities , ActivitiesRepository.RawActivities.ToString(), panelFileId);
                                }
                                else
                                {
                                    ActivityBulkInsert(iCpId, activities , ActivitiesRepository.ActivitiesGate01.ToString(), panelFileId);
                                }

                                // Called even when no bed records exist, which bulk copies an
                                // empty table.
                                ActivityBulkInsert(iCpId, bedActivities, ActivitiesRepository.BedSensorActivitiesGate01.ToString(), panelFileId);
                            }
                            else
                            {
                               
                                // Row-by-row path. The first valid record closes the panel's
                                // latest open row through updateLastActive. Each later record then
                                // inserts its predecessor with an end time and duration, and the
                                // final record is inserted after the loop. For example, records at
                                // 10:00, 10:05 and 10:20 insert 10:00 with a 5-minute duration,
                                // then 10:05 with 15 minutes, then 10:20 with 0.
                                for (Int32 j = 0; pPrsr.cCpData[i].cActvtData != null && j < pPrsr.cCpData[i].cActvtData.Length; j++)
                                {
                                    if (pPrsr.cCpData[i].cActvtData[j] != null)
                                    {
                                        if (pPrsr.cCpData[i].cActvtData[j].ErrorState == ErrorStates.NO_ERROR)
                                        {
                                            if(_logger.DefaultLoggerDebugMode)
                                            {
                                                _logger.Debug("Save2Db", $"Date time:{pPrsr.cCpData[i].cActvtData[j].dActvtDt}; Device id:{pPrsr.cCpData[i].cActvtData[j].iDevTypeId};Signal id:{pPrsr.cCpData[i].cActvtData[j].iSigId};Temperature:{pPrsr.cCpData[i].cActvtData[j].iTemprtr}");
                                            }
                                            // With the check on, records dated before the cutoff
                                            // or more than INVALID_DT_OFFSET hours ahead of now
                                            // are skipped and do not become ActvtLast.
                                            if (_enableDataValidityCheck && !(cutoffDate < pPrsr.cCpData[i].cActvtData[j].dActvtDt && pPrsr.cCpData[i].cActvtData[j].dActvtDt < DateTime.Now.AddHours(INVALID_DT_OFFSET))) //The data cannot be older than the cutoff date, nor later than 10 hours in the future
                                            {
                                                _logger.ErrorWithoutException("Save2Db", $"invalid start-date={pPrsr.cCpData[i].cActvtData[pPrsr.cCpData[i].cActvtData.Length - 1].dActvtDt} for Account={accuont}, CpId={iCpId}");
                                                continue;
                                            }                                            

                                            //if this is the first one
                                            if (bTmp)
                                            {
                                                ActvtLast = pPrsr.cCpData[i].cActvtData[j];
                                                bTmp = false;
                                                // The cutoff moves to the date of the open row that
                                                // was just closed, or to now minus 150 minutes when
                                                // no open row exists.
                                                cutoffDate = updateLastActive(ActvtLast, iCpId);
                                            }
                                            else
                                            {
                                                dDuration = pPrsr.cCpData[i].cActvtData[j].dActvtDt.Subtract(ActvtLast.dActvtDt).TotalMinutes;
                                                // A negative gap means records arrived out of order.
                                                // A fixed value is stored in its place and the case
                                                // is logged.
                                                if (dDuration < 0)
                                                {
                                                    dDuration = 0.56789;
                                                    _logger.ErrorWithoutException("Save2Db", $"iDuration={dDuration} is NEGATIVE!!! end-date={pPrsr.cCpData[i].cActvtData[j].dActvtDt}, start-date={ActvtLast.dActvtDt}, Account={accuont}, CpId={iCpId}");
                                                }
                                                endDate = pPrsr.cCpData[i].cActvtData[j].dActvtDt;
                                                // A non-zero return means the insert failed.
                                                // ActvtLast is then not advanced, so the next
                                                // record's duration is still measured from the same
                                                // start.
                                                if (cDbConnett.InsertActivity(iCpId, ActvtLast.dActvtDt, ActvtLast.iDevTypeId, ActvtLast.iSigId, ActvtLast.iTemprtr, ActvtLast.iCpDvId, endDate, dDuration) != 0)
                                                {
                                                    _logger.ErrorWithoutException("Save2Db", $"Errors inserting in ActvtTbl. Id={iCpId}");
                                                    continue;
                                                }
                                                ActvtLast = pPrsr.cCpData[i].cActvtData[j];
                                            }
                                        }
                                        else
                                        {
                                            _logger.ErrorWithoutException("Save2Db", $"Error detected: {pPrsr.cCpData[i].cActvtData[j].ErrorState}");
                                        }
                                    }
                                }


                                // The last record has no successor, so it is inserted with a fixed
                                // end date and a duration of 0, unless it falls outside the
                                // validity window.
                                if (_enableDataValidityCheck && (!(cutoffDate < pPrsr.cCpData[i].cActvtData[pPrsr.cCpData[i].cActvtData.Length - 1].dActvtDt && pPrsr.cCpData[i].cActvtData[pPrsr.cCpData[i].cActvtData.Length - 1].dActvtDt < DateTime.Now.AddHours(INVALID_DT_OFFSET)))) //The data cannot be older than the cutoff date, nor later than 10 hours in the future
                                {
                                    _logger.ErrorWithoutException("Save2Db", $"invalid start-date={pPrsr.cCpData[i].cActvtData[pPrsr.cCpData[i].cActvtData.Length - 1].dActvtDt} for Account={accuont}, CpId={iCpId}");
                                }
                                else // Log the last activity log record in the batch
                                {
                                    if (cDbConnett.InsertActivity(iCpId, pPrsr.cCpData[i].cActvtData[pPrsr.cCpData[i].cActvtData.Length - 1].dActvtDt, pPrsr.cCpData[i].cActvtData[pPrsr.cCpData[i].cActvtData.Length - 1].iDevTypeId,
                                        pPrsr.cCpData[i].cActvtData[pPrsr.cCpData[i].cActvtData.Length - 1].iSigId, pPrsr.cCpData[i].cActvtData[pPrsr.cCpData[i].cActvtData.Length - 1].iTemprtr, pPrsr.cCpData[i].cActvtData[pPrsr.cCpData[i].cActvtData.Length - 1].iCpDvId, Convert.ToDateTime("01/01/01"), 0) != 0)
                                    {
                                        _logger.ErrorWithoutException("Save2Db", $"Errors inserting in ActvtTbl. Id={iCpId}");
                                        // This continue moves to the next CpData entry, so the
                                        // alert loop below is skipped for this entry.
                                        continue;
                                    }
                                }
                            }
                        }

                        // Each alert code is handled differently: "EMS" goes to InsertEmFit only
                        // and "SRV" is inserted as an alert only. "EMA" is inserted and also
                        // published, and any other code is only published.
                        for (Int32 j = 0; pPrsr.cCpData[i].cActvtAlrt != null && j < pPrsr.cCpData[i].cActvtAlrt.Length; j++)
                        {
                            if (pPrsr.cCpData[i].cActvtAlrt[j] != null)
                            {
                                if (pPrsr.cCpData[i].cActvtAlrt[j].ErrorState == ErrorStates.NO_ERROR)
                                {
                                    Boolean blAlertOk = false;
                                    _logger.Info("Save2Db", $"Date time :{pPrsr.cCpData[i].cActvtAlrt[j].dActvtDt};Device id :{pPrsr.cCpData[i].cActvtAlrt[j].iDevId};Alert :{pPrsr.cCpData[i].cActvtAlrt[j].sAlert};Parameters :{string.Join(";", pPrsr.cCpData[i].cActvtAlrt[j].iParameters)}");

                                    DateTime tmpDtm = pPrsr.cCpData[i].cActvtAlrt[j].dActvtDt;
                                    if (pPrsr.cCpData[i].cActvtAlrt[j].sAlert == "EMS")
                                    {
                                        cDbConnett.InsertEmFit(iCpId, pPrsr.cCpData[i].cActvtAlrt[j].iParameters, tmpDtm);
                                    }
                                    else if (pPrsr.cCpData[i].cActvtAlrt[j].sAlert == "EMA")
                                    {
                                        // A third parameter of "01" marks an accelerated heartbeat
                                        // and anything else a low one. The first two parameters
                                        // are the measurement and the threshold in BPM.
                                        String strTmp = pPrsr.cCpData[i].cActvtAlrt[j].iParameters[2] == "01" ? "accelerated heart beat( " : "low heart beat( ";
                                        strTmp += "mesurmet:" + pPrsr.cCpData[i].cActvtAlrt[j].iParameters[0] + "[BPM]  , threshold:" + pPrsr.cCpData[i].cActvtAlrt[j].iParameters[1] + "[BPM] )";
                                        if (cDbConnett.InsertAlert(iCpId, tmpDtm, 7, 0, strTmp, "", "", "") < 0)
                                        {
                                            _logger.ErrorWithoutException("Save2Db", "Error inserting in ActvtAlrtStsTbl");
                                        }
                                        blAlertOk = true;
                                    }
                                    else if (pPrsr.cCpData[i].cActvtAlrt[j].sAlert == "SRV")
                                    {
                                        if (cDbConnett.InsertAlert(iCpId, tmpDtm, 3, 3, "Surveillance", pPrsr.cCpData[i].cActvtAlrt[j].iParameters[0], "", "") < 0)
                                        {
                                            _logger.ErrorWithoutException("Save2Db", $"Error inserting in ActvtAlrtStsTbl. Id={iCpId}");
                                        }
                                    }
                                    else
                                    {
                                        blAlertOk = true;
                                    }

                                    //Insert activity that arrived in the current activity log file
                                    if (blAlertOk)
                                    {
                                        Int32?[] paramList = new Int32?[5];
                                        Int32 iPar = 0;
                                        Int32 iCurrent = 0;

                                        // Each parameter is parsed with int.Parse, and a
                                        // non-numeric one throws out of Save2Db. For example,
                                        // ["3","12"] gives paramList [3, 12, null, null, null] and
                                        // iPar 12, and the last parsed value is sent as the device
                                        // id.
                                        foreach (String strTmp in pPrsr.cCpData[i].cActvtAlrt[j].iParameters)
                                        {
                                            if (iCurrent >= 5)
                                            {
                                                _logger.ErrorWithoutException("Save2Db", "Signal has more than 5 parameters");
                                                break;
                                            }
                                            paramList[iCurrent] = int.Parse(strTmp);
                                            iPar = int.Parse(strTmp);
                                            iCurrent++;
                                        }
                                        // The log time is the server's local time, and a delayed
                                        // ALC alert is shifted ACTVT_LOG_DLY minutes later.
                                        DateTime logTime = DateTime.Now;
                                        if (pPrsr.cCpData[i].cActvtAlrt[j].sAlert == "ALC" && pPrsr.cCpData[i].cActvtAlrt[j].iParameters[0] == "1")
                                        {
                                            logTime = logTime.AddMinutes(ACTVT_LOG_DLY);
                                        }
                                        // Published with an empty original message and no parsed
                                        // message object, unlike V1 alerts.
                                        BuildAndPublishAlertMessage(iCpId, iPar, tmpDtm, logTime, pPrsr.cCpData[i].cActvtAlrt[j].sAlert, paramList, 0, "", null);
                                    }
                                }
                                else
                                {
                                    _logger.ErrorWithoutException("Save2Db", $"{pPrsr.cCpData[i].cActvtAlrt[j].ErrorState}");
                                }
                            }
                        }
                    }
                    else
                    {
                        _logger.ErrorWithoutException("Save2Db", $"{pPrsr.cCpData[i].ErrorState}");
                    }
                }
            }
        }

        private IPanelFileSaveResult CheckAndSaveFile(Int32 panelId, String account, String fileName, Byte[] byteArray, DateTime createdUtc)
        {
            // The handler is resolved per call. Its result gives the FileId stamped on every saved
            // row and IsFileExisted, which marks a duplicate.
            return IocManager.Instance.Resolve<IPanelDataFileHandler>().Save(panelId , account , fileName , byteArray , createdUtc );

        }

        /// <summary>
        /// Opens an Estimated data-lost period at the panel's latest stored detection when one is
        /// known, and otherwise at the earliest time found in the current file.
        /// </summary>
        private void SaveSupervisionLost(Int32 panelId, DateTime start, DateTime startUtc)
        {

            var dataLostHandler = IocManager.Instance.Resolve<IDataLostHanlder>();
            var latestDetectionForPanel = dataLostHandler.GetLatestDetectionForPanel(panelId);

            if (latestDetectionForPanel != null && latestDetectionForPanel.maxLocalTime != null)
            {
                dataLostHandler.HandleDataLostStart(panelId, latestDetectionForPanel.maxLocalTime.Value, latestDetectionForPanel.maxUtcTime.Value, DataLostPeriodTypes.Estimated);
            }
            else
            {
                dataLostHandler.HandleDataLostStart(panelId, start, startUtc, DataLostPeriodTypes.Estimated);
            }
        }

        /// <summary>
        /// Only an open period of type Estimated is closed, at the earliest time in the file; other
        /// periods are left as they are.
        /// </summary>
        private void CheckAndCloseSupervisionLost(Int32 panelId, DateTime closeTimeFromFirstActiviy, DateTime closeTimeFromFirstActiviyUtc)
        {
            var previousDataLostPeriod = _panelsDataManagerAdl.GetPanelLatestDataLostPeriod(panelId);
            if (previousDataLostPeriod != null && (previousDataLostPeriod.Ended == null && previousDataLostPeriod.RowType == DataLostPeriodTypes.Estimated))
            {
                var dataLostManager = IocManager.Instance.Resolve<IDataLostHanlder>();
                dataLostManager.HandleDataLostEnd(panelId, closeTimeFromFirstActiviy, closeTimeFromFirstActiviyUtc);
            }
        }

        /// <summary>
        /// Saves the out of home records of the block, or its single out of home state change.
        /// </summary>
        /// <param name="oohBlock">The block that may include out of home records or a value in the OutOfHomeTime</param>
        /// <remarks>
        /// In the case that the OutOfHomeTime is set, the method will check if the value indicated that the subject is away or has entered the home based on other values in the parameter.
        /// </remarks>
        private void SaveOutOfHomeRecords(IOOHBlock oohBlock)
        {
            // A non-empty record list takes precedence and is handled as a whole. Otherwise a
            // single OutOfHomeTime becomes a start when OutOfHomeStatus is true and an end when it
            // is false. The panel itself is reported as device 0.
            var handler = IocManager.Instance.Resolve<IOutOfHomeHanlder>();

            if (oohBlock.OOHRecords != null && oohBlock.OOHRecords.Any())
            {
                handler.HandleOutOfHomeRecordList(oohBlock);
                return;
            }

            if (oohBlock.OutOfHomeTime != null)
            {
                if (oohBlock.OutOfHomeStatus.Value)
                {
                    handler.HandleOutOfHomeStart(
                        oohBlock.PanelId,
                        deviceNumber: 0,
                        startTime: oohBlock.OutOfHomeTime.Value,
                        startTimeUtc: oohBlock.OutOfHomeUtcTime.Value,
                        isOverride: false,
                        minutesDelta: null);
                }
                else
                {
                    handler.HandleOutOfHomeEnd(
                        oohBlock.PanelId,
                        isRestored: false,
                        endTime: oohBlock.OutOfHomeTime.Value,
                        endTimeUtc: oohBlock.OutOfHomeUtcTime.Value,
                        minutesDelta: null,
                        isOverride: false,
                        timezoneOffSet: null);
                }
            }
        }

        /// <summary>
        /// Closes the latest open activity record of the control panel and returns its date.
        /// </summary>
        private DateTime updateLastActive(ActvtDataCls tempActive, Int32 sCpId)
        {
            // Reads the newest row of the panel whose EndTime and Duration are both NULL through
            // cDbConnett, and writes the update through a separate ParserDbCls while that reader
            // is still open.
            ParserDbCls cDbLocalConnett = null;
            SqlDataReader sqlReader = null;
            Int32 iActvtId = 0;
            // Returned when the panel has no open row, which makes the caller's cutoff the current
            // time minus 150 minutes.
            DateTime lastActivityDate = DateTime.Now.AddMinutes(-150);

            try
            {
                cDbLocalConnett = new ParserDbCls(true);

                sqlReader = cDbConnett.SelectData("ActvtTbl", "TOP 1 [ActvtId],[CpId],[DateTime],[ActvtDevId]", "[CpId] = " + sCpId.ToString() + " AND " + " [EndTime] is NULL AND [Duration] is NULL", " [ActvtId] DESC");
                if (sqlReader != null)
                {
                    while (sqlReader.Read())
                    {
                        iActvtId = sqlReader.GetInt32(0);
                        lastActivityDate = sqlReader.GetDateTime(2);


                        // Duration in minutes from the open row's start to the new record; for
                        // example, 09:50 to 10:00 gives 10. It is formatted with the invariant
                        // culture so the SQL always gets '.' as the decimal point.
                        Double dDuration = tempActive.dActvtDt.Subtract(lastActivityDate).TotalMinutes;
                        DateTime endDate = tempActive.dActvtDt;
                        cDbLocalConnett.UpdateTbl("ActvtTbl", "EndTime = '" + String.Format("{0:yyyy-MM-dd HH:mm:ss}", endDate) + "',Duration = " + dDuration.ToString(CultureInfo.InvariantCulture), "[ActvtId] = " + iActvtId.ToString());
                    }
                }
            }
            finally
            {
                // Closes only the local connection and the reader; cDbConnett stays open for the
                // rest of Save2Db.
                if (cDbLocalConnett != null)
                {
                    cDbLocalConnett.DbClose();
                }

                if (sqlReader != null)
                {
                    sqlReader.Close();
                    sqlReader = null;
                }
            }

            return lastActivityDate;
        }

        private void Parser_Connect()
        {
            // Replaces the field without closing the previous connection, so callers close it
            // first, as HandleActivity does.
            cDbConnett = new ParserDbCls(true);
        }
        private void Parser_Close()
        {
            if (cDbConnett != null)
            {
                cDbConnett.DbClose();
            }
        }

        /// <summary>
        /// Alert path. It reports the arrival, applies the event filter and the tamper suppression,
        /// then runs handling for the specific event type. Finally it publishes the alert through
        /// SaveV1AlertToDb. Returns true for filtered events, false for dump events (sending Parse
        /// to the fallback parser), and otherwise the publish outcome.
        /// </summary>
        private Boolean HandleAlertMessage(Byte[] data)
        {
            var retVal = false;

            // The ASCII text of the message is kept for the warning log and as the original
            // message in the published alert.
            var messageText = Encoding.ASCII.GetString(data);

            var parserObj = new ParseV1Alerts();
            var alertMsg = parserObj.ParseBytes(data);

            // Arrival is reported before filtering, so even filtered events update the panel's
            // last-message information.
            _notifyPanelMessageArrivedHandler.NotifyPanelMessageArrived(alertMsg.ToCorePanelInformation());

            if (FilteredEvents.Contains(alertMsg.SpecificEvent.ehcpEvent))
            {
                _logger.Warn("HandleAlertMessage", $"{alertMsg.SpecificEvent.ehcpEvent} was filtered. Account {alertMsg.panelAccount}.");
                return true;
            }
            // Extenders are not told about time zone service connection or production information
            // events.
            if (alertMsg.SpecificEvent.ehcpEvent != EHCP_EVENT.EHCP_EVENT_CONNECTED_TIMEZONE_SERVICE && alertMsg.SpecificEvent.ehcpEvent != EHCP_EVENT.EHCP_EVENT_PRODUCTION_INFORMATION)
            {
                NotifyExtendersOnNewEvent(alertMsg);
            }

            // Can rewrite the event code to EHCP_EVENT_DUMP_EVENTS_NO_ACTION, and the check below
            // reads the rewritten code. A suppressed tamper event therefore skips all further
            // handling and returns false.
            CheckTamperState(alertMsg);

            if(alertMsg.SpecificEvent.ehcpEvent != EHCP_EVENT.EHCP_EVENT_DUMP_EVENTS_NO_ACTION)
            {
                try
                {
                    if (alertMsg.SpecificEvent.ehcpEvent == EHCP_EVENT.EHCP_EVENT_FILE_DOWNLOAD_RESULT)
                    {
                        // Only configuration downloads report push state. Success publishes the
                        // done state, a firmware-mismatch failure publishes nothing, and any other
                        // result publishes the error state.
                        if (((EHCP_EVENT_FILE_DOWNLOAD_RESULT)alertMsg.SpecificEvent).fileType == FileDownloadTypes.FILE_TYPE_CONFIGURATION)
                        {
                            if (((EHCP_EVENT_FILE_DOWNLOAD_RESULT)alertMsg.SpecificEvent).result == FileDownloadResultCode.FILE_LOAD_SUCCESS)
                            {
                                using (var publisher = ServiceBrokerCache.Instance.GetPublisherProxy("PushConfigState"))
                                {
                                    IPushConfigPanelStateServerMessagePayload pushConfigStatePayload = this._serverMessagePayloadFactory.Build<IPushConfigPanelStateServerMessagePayload>();

                                    pushConfigStatePayload.PanelAccount = alertMsg.panelAccount;
                                    pushConfigStatePayload.PushConfigState = Parser.PUSH_CNFIG_STATE_DONE;
                                    pushConfigStatePayload.ConfigurationSetId = ((EHCP_EVENT_FILE_DOWNLOAD_RESULT)alertMsg.SpecificEvent).configurationSetId;

                                    IServerMessage message = this._serverMessageBuilder.Build(pushConfigStatePayload);

                                    var pubSuccess = publisher.Publish(message).Result;
                                }
                            }
                            else if (((EHCP_EVENT_FILE_DOWNLOAD_RESULT)alertMsg.SpecificEvent).result != FileDownloadResultCode.CONFIGURATION_LOAD_FAILED_DUE_TO_FIRMWARE_MISMATCH) // Here we check that the file failed but not because of firmware mismatch
                                                                                                                                                                    // in which case we do not have to wait for the control panel customer to push the
                                                                                                                                                                    // same configuration again
                            {
                                using (var publisher = ServiceBrokerCache.Instance.GetPublisherProxy("PushConfigState"))
                                {
                                    IPushConfigPanelStateServerMessagePayload pushConfigStatePayload = this._serverMessagePayloadFactory.Build<IPushConfigPanelStateServerMessagePayload>();

                                    pushConfigStatePayload.PanelAccount = alertMsg.panelAccount;
                                    pushConfigStatePayload.PushConfigState = Parser.PUSH_CNFIG_STATE_ERROR;
                                    pushConfigStatePayload.ConfigurationSetId = ((EHCP_EVENT_FILE_DOWNLOAD_RESULT)alertMsg.SpecificEvent).configurationSetId;

                                    IServerMessage errMessage = this._serverMessageBuilder.Build(pushConfigStatePayload);

                                    var pubSuccess = publisher.Publish(errMessage).Result;
                                }
                            }
                        }
                    }
                    if (alertMsg.SpecificEvent.ehcpEvent == EHCP_EVENT.EHCP_EVENT_PRODUCTION_INFORMATION)
                    {
                        var productionInformation = alertMsg.SpecificEvent as EHCP_EVENT_PRODUCTION_INFORMATION;
                        // Production details are stored against the panel account.
                        _devicesDataManagerAdl.UpdateProductionInformation(alertMsg.panelAccount, productionInformation.SerialNumber,
                            productionInformation.PcbRevision, productionInformation.BomRevision, productionInformation.SupportIndication,
                            productionInformation.RadioFrequency, productionInformation.ProductionLine, productionInformation.ProductionWeek, productionInformation.ProductionYear);
                    }

                    if (alertMsg.SpecificEvent.ehcpEvent == EHCP_EVENT.EHCP_EVENT_RELEASE_INFORMATION || alertMsg.SpecificEvent.ehcpEvent == EHCP_EVENT.EHCP_EVENT_DEVICE_RELEASE_INFORMATION)
                    {
                        // Both release event codes are read through
                        // EHCP_EVENT_RELEASE_INFORMATION. Panel versions update the panel row;
                        // other devices store a version attribute under their device family.
                        var productInformation = alertMsg.SpecificEvent as EHCP_EVENT_RELEASE_INFORMATION;
                        if (productInformation.deviceType == DEVICE_TYPE.DEVICE_TYPE_PANEL)
                        {
                            _panelsDataManagerAdl.UpdatePanelVersionInformation(alertMsg.panelAccount,
                                productInformation.majorSoftwareVersion,
                                productInformation.minorSoftwareVersion,
                                productInformation.microSoftwareVersion,
                                productInformation.BuildVersion,
                                productInformation.SubVersion ?? 0,
                                productInformation.SubBuildVersion);
                        }
                        else
                        {
                            var deviceFamily = productInformation.deviceType.GetDeviceFamily();
                            // Formats two-digit parts. For example, major 3, minor 7 and sub 2
                            // give "03.07.02", and without a sub-version the result is "03.07".
                            var deviceVersionString = String.Format("{0:D2}.{1:D2}{2}", productInformation.majorSoftwareVersion, productInformation.minorSoftwareVersion,
                                productInformation.SubVersion.HasValue ? String.Format(".{0:D2}", productInformation.SubVersion) : String.Empty);
                            _devicesDataManagerAdl.SaveDeviceAttributeData(alertMsg.PanelId, (int)deviceFamily, productInformation.deviceNumber, productInformation.AttributeType, deviceVersionString);
                        }
                    }

                    if (alertMsg.SpecificEvent.ehcpEvent == EHCP_EVENT.EHCP_EVENT_CONNECTED_TIMEZONE_SERVICE)
                    {
                        // Time zone support is marked first. Time zone data is published only when
                        // the panel has service data and the account maps to a vendor id greater
                        // than 0.
                        _panelsDataManagerAdl.UpdateTimeZoneSupport(alertMsg.panelAccount, true);

                        var tzData = _timeZoneEventHandler.GetPanelTimeZoneService(alertMsg.PanelId);
                        if (tzData != null)
                        {
                            //get vendor id by account id
                            var vendorId = _vendorsDal.GetVendorIdByAccountId(alertMsg.panelAccount);
                            if (vendorId > 0)
                            {
                                _payloadPublisher.PublishModifyPanelTimeZoneDataCommandPayload(alertMsg.panelAccount, tzData, alertMsg.PanelId, vendorId);
                            }
                        }
                    }

                    if (alertMsg.SpecificEvent.ehcpEvent == EHCP_EVENT.EHCP_EVENT_GET_RAW_DATA_REPORT)
                    {
                        var rawDataMessage = alertMsg.SpecificEvent as EHCP_EVENT_Accelerometer_Activity_Information;

                        var deviceFamily = WeR.Infrastructure.Enums.AdlEventModel.DeviceTypeExtention.GetDeviceFamily(alertMsg.DeviceType);
                        // The device is looked up by panel, family and device number, and its Id
                        // and DeviceIdentifier are used below without a null check.
                        var device = _devicesDataManagerAdl.GetDeviceByPanelDeviceNumberFamily(alertMsg.PanelId, (Int32)deviceFamily, alertMsg.SpecificEvent.deviceNumber);
                                                   
                        //save records
                        _residentHourlyStepRecordHandler.SaveAlertData(alertMsg.PanelId, alertMsg.PanelUtcTime,
                            rawDataMessage.firstPeriodSteps, rawDataMessage.secondPeriodSteps, rawDataMessage.thirdPeriodSteps,
                            new TimeInfo { 
                                PanelTime = alertMsg.PanelTime,
                                PanelUtcTime = alertMsg.PanelUtcTime,
                                ServerTime = alertMsg.ServerTime,
                                ServerUtcTime = alertMsg.ServerUtcTime
                            }, rawDataMessage.deviceNumber, (Int32)deviceFamily);
                        
                        // Hourly step counts are saved first. When the compliance check returns
                        // true, an EpaMissingCSR server event is raised for the device.
                        if(_residentHourlyEpaComplianceRecordsHandler.CheckEpaComplianceAndSaveAlertData(device.Id, alertMsg.PanelUtcTime, rawDataMessage.Compliance, rawDataMessage.firstPeriodSteps, rawDataMessage.secondPeriodSteps, rawDataMessage.thirdPeriodSteps, alertMsg.panelAccount))
                        {
                            var eventTime = new TimeInfo
                            {
                                PanelTime = alertMsg.PanelTime,
                                PanelUtcTime = alertMsg.PanelUtcTime,
                                ServerTime = alertMsg.ServerTime,
                                ServerUtcTime = alertMsg.ServerUtcTime
                            };
                            SendEpaNotWornServerEvent(alertMsg.PanelId, alertMsg.panelAccount, device.DeviceIdentifier, eventTime);
                        }
                        
                        
                    }

                    // activity , fall, bed activity
                    if (alertMsg.SpecificEvent.ehcpEvent == EHCP_EVENT.EHCP_EVENT_ACTIVITY_ALERT ||
                        alertMsg.SpecificEvent.ehcpEvent == EHCP_EVENT.EHCP_EVENT_POSSIBLE_FALL_ALERT ||
                        alertMsg.SpecificEvent.ehcpEvent == EHCP_EVENT.EHCP_EVENT_BED_RANGE_ECCEEDED_ALERT ||
                        alertMsg.SpecificEvent.ehcpEvent == EHCP_EVENT.EHCP_EVENT_LOW_ACTIVITY_ALERT ||
                        alertMsg.SpecificEvent.ehcpEvent == EHCP_EVENT.EHCP_EVENT_BATTERY_LOW_ALERT ||
                        alertMsg.SpecificEvent.ehcpEvent == EHCP_EVENT.EHCP_EVENT_FALL_ALERT_RECOVERY)
                    {
                        //Update device battery status
                        IDeviceState deviceState = IocManager.Instance.Resolve<IDeviceState>();
                        // Battery state is inferred from the event type. Activity, possible-fall
                        // and fall-recovery alerts mean Ok; bed-range and low-activity alerts mean
                        // High; battery-low alerts mean Low. Device number 0 is the panel, and no
                        // state is saved for it.
                        var deviceFamily = WeR.Infrastructure.Enums.AdlEventModel.DeviceTypeExtention.GetDeviceFamily(alertMsg.DeviceType);

                        // not panel
                        if (alertMsg.SpecificEvent.deviceNumber != 0)
                        {

                            var device = _devicesDataManagerAdl.GetDeviceByPanelDeviceNumberFamily(alertMsg.PanelId, (Int32)deviceFamily, alertMsg.SpecificEvent.deviceNumber);
                            deviceState.DeviceId = device.Id;
                            deviceState.UpdatedUtc = _dateTimeProviderDataAccess.GetDbUtcTime();

                            switch (alertMsg.SpecificEvent.ehcpEvent)
                            {
                                case EHCP_EVENT.EHCP_EVENT_ACTIVITY_ALERT:
                                    deviceState.BatteryStatus.Value = DeviceBatteryStatusEnum.Ok;
                                    break;
                                case EHCP_EVENT.EHCP_EVENT_POSSIBLE_FALL_ALERT:
                                    deviceState.BatteryStatus.Value = DeviceBatteryStatusEnum.Ok;
                                    break;
                                case EHCP_EVENT.EHCP_EVENT_BED_RANGE_ECCEEDED_ALERT:
                                    deviceState.BatteryStatus.Value = DeviceBatteryStatusEnum.High;
                                    break;
                                case EHCP_EVENT.EHCP_EVENT_LOW_ACTIVITY_ALERT:
                                    deviceState.BatteryStatus.Value = DeviceBatteryStatusEnum.High;
                                    break;
                                case EHCP_EVENT.EHCP_EVENT_BATTERY_LOW_ALERT:
                                    deviceState.BatteryStatus.Value = DeviceBatteryStatusEnum.Low;
                                    break;
                                case EHCP_EVENT.EHCP_EVENT_FALL_ALERT_RECOVERY:
                                    deviceState.BatteryStatus.Value = DeviceBatteryStatusEnum.Ok;
                                    break;
                            }
                            _devicesDataManagerAdl.SaveDeviceState(deviceState);
                        }
                        else // must be panel
                        {
                            deviceState.DeviceId = 0;
                        }
                    }
                    // Events that carry attributes first get a device label, then have their
                    // calculated attributes appended to the alert before the parsed-message
                    // extensions see it.
                    if (alertMsg.SpecificEvent is IEHCP_Event_AttributeKeeper attributeSetter)
                    {
                        //set device label
                        if (alertMsg.SpecificEvent != null)
                        {
                            var deviceLabelManager = IocManager.Instance.Resolve<IDeviceLabelManager>();
                            alertMsg.SpecificEvent.DeviceLabel = deviceLabelManager.GetDeviceLabel(alertMsg, alertMsg.PanelId);
                        }

                        var attributes = attributeSetter.CalculateAttributes();
                        alertMsg.AlertAttributes.AddRange(attributes);
                    }
                    
                    // Extensions run last, after the label and attributes are set.
                    ParsedMessageHandler(alertMsg);
                        
                }
                catch (Exception ex)
                {
                    // A failure in the type-specific handling above is logged as a warning with
                    // the message text, and the alert is still published below.
                    var acctNumber = alertMsg.panelAccount;
                    _logger.Warn(ex, "parseV1Data", $"panel account Id={acctNumber}; Additional Message: {messageText}", string.Empty);
                }

                retVal = SaveV1AlertToDb(alertMsg, messageText);
            }
            else
            {
                retVal = false;
            }

            return retVal;
        }

        private void ParsedMessageHandler(IAlertMsg message)
        {

            // Handlers run in the order they are resolved. An exception from one stops the rest
            // and is caught in HandleAlertMessage.
            IEnumerable<IParsedMessageHandlerExtension> handlers = IocManager.Instance.ResolveAll<IParsedMessageHandlerExtension>();
            foreach (IParsedMessageHandlerExtension handler in handlers)
            {
                //handler NOT to be awaited , also the publishing operation isn't implemented as an async method with possible deadlock scenarios
                handler.HandleParsedMessage(message);
            }
        }

        /// <summary>
        /// For tamper and fully-installed events, asks the notification handler whether to
        /// suppress. Both suppress states rewrite the event code to the dump code, and the
        /// "suppressed and" state also creates a postponed event message. The notification is
        /// always marked as sent, but the alert is marked as sent only when the code is left
        /// unchanged.
        /// </summary>
        private void CheckTamperState(IAlertMsg alertMessage)
        {
            switch(alertMessage.SpecificEvent.ehcpEvent)
            {
                case EHCP_EVENT.EHCP_EVENT_DEVICE_TAMPERED:
                case EHCP_EVENT.EHCP_EVENT_DEVICE_FULLY_INSTALLED:
                    {
                        var shouldSuppressAlert = false;
                        var originalEventCode = alertMessage.SpecificEvent.ehcpEvent;
                        IEHCP_EVENT_TAMPER attributeSetter = (IEHCP_EVENT_TAMPER)alertMessage.SpecificEvent;
                        // The tamper sequence number is passed along so the handler can match this
                        // event against earlier ones from the same device.
                        var notificationEventCheckResult = _notificationEventHandler.IsNeedToSendNotificationFor(alertMessage.panelAccount, alertMessage.SpecificEvent.deviceNumber, originalEventCode, attributeSetter.sequence);

                        var actualEventCode = alertMessage.SpecificEvent.ehcpEvent;
                        bool createPostionedEventMessage = false;
                        switch (notificationEventCheckResult.ResultStatus)
                        {
                            case AdlNotificationEventStatesEnum.ShouldSupressAlert:
                                actualEventCode = EHCP_EVENT.EHCP_EVENT_DUMP_EVENTS_NO_ACTION;
                                break;
                            case AdlNotificationEventStatesEnum.SuppressedAndShouldSupressAlert:
                                actualEventCode = EHCP_EVENT.EHCP_EVENT_DUMP_EVENTS_NO_ACTION;
                                createPostionedEventMessage = true;
                                break;
                            case AdlNotificationEventStatesEnum.ShouldSendNotification:
                                break;
                        }
                        if (createPostionedEventMessage)
                        {
                            _postponedEventMessageHelper.CreatePostponedEventMessage(alertMessage);
                        }

                        //if actual alert is different thatn the original - next alert will handle all the other stuff (Alert and PostOpen sms)
                        if (actualEventCode != alertMessage.SpecificEvent.ehcpEvent)
                        {
                            // For example, ShouldSendNotification keeps the code, so SetAlertSent
                            // runs and processing continues. ShouldSupressAlert rewrites the code
                            // to the dump code, so SetAlertSent is skipped and HandleAlertMessage
                            // stops after this call.
                            alertMessage.SpecificEvent.ehcpEvent = actualEventCode;
                            shouldSuppressAlert = false;
                        }
                        else
                        {
                            shouldSuppressAlert = true;
                        }
                        _notificationEventHandler.SetNotificationSent(alertMessage, originalEventCode);
                        if (shouldSuppressAlert)
                            _notificationEventHandler.SetAlertSent(alertMessage, originalEventCode);

                    }   
                    break;
                default:
                    break;
            };
        }

        /// <summary>
        /// Handles messages containing activity data.
        /// </summary>
        /// <param name="activityMessage">The ActivityMessageRecord object representing the activity message.</param>
        private void HandleActivity(ActivityMessageRecord activityMessage)
        {
            // Converts a parsed activity file into a CpDataCls for Save2Db. The slot holds an
            // optional heading record for a lost earlier file, then the file's activities, then
            // its PoSA records.
            _notifyPanelMessageArrivedHandler.NotifyPanelMessageArrived(activityMessage.ToCorePanelInformation());
            //check reporting panel
            // Install Activites
            CpDataCls[] localCpData = new CpDataCls[2];
            //Initilized with 1 for localCpData cell - because we will always have at least 1 event according to the C++ code            
            localCpData[0] = new CpDataCls();
            if (activityMessage.Activities != null && activityMessage.Activities.Length != 0)
            {
                localCpData[0].dDateTime = activityMessage.Activities[0].RecordTimeStamp;  //from HandleActivity 
            }

            localCpData[0].ErrorState = ErrorStates.NO_ERROR;
            // One extra slot is reserved for the heading record when an earlier file was lost; for
            // example, 4 activities plus a loss give 5 slots. The array is null when the file has
            // no activities.
            localCpData[0].cActvtData = ((activityMessage.Activities != null && activityMessage.Activities.Length != 0) ? new ActvtDataCls[activityMessage.Activities.Length + (((Byte)activityMessage.PreviousFileLost) != 0 ? 1 : 0)] : null);

            localCpData[0].sCpAccount = activityMessage.panelAccount;
            localCpData[0].sFileIdent = activityMessage.ProcFileName;

            DateTime? lastReportedAcivityRecordDBLocalTime = null;
            DateTime? lastReportedAcivityRecordDBUtcTime = null;

            bool shouldAddLastReadActivity = false;

            // The heading is added only when the panel already exists in CpTbl, and its time comes
            // from the panel's last reported activity record.
            if (activityMessage.PreviousFileLost != ActivityFileLossTypes.None)
            {
                var panelId = cDbConnett.GetId("CpTbl", "CpId", "Account = '" + EscapeSqlLiteral(activityMessage.panelAccount) + "'");
                if(panelId != 0)
                { 
                    shouldAddLastReadActivity = true;
                    var tmpTime = cDbConnett.getLastReportedAcivityRecordDate(panelId);
                    lastReportedAcivityRecordDBLocalTime=tmpTime[0];
                    lastReportedAcivityRecordDBUtcTime =tmpTime[1];
                }
                
            }

            //first heading with previous last log date
            Int32 i =0;
            if (shouldAddLastReadActivity && localCpData[0].cActvtData != null)
            {
                if(lastReportedAcivityRecordDBLocalTime == null)  //we check this point for records processed before upgrade
                {
                    var panelId = _panelsDataManagerAdl.GetPanelIdByAccountIdentifier(activityMessage.panelAccount);
                    // When no last record time is stored, the time from the panel's time zone
                    // handler is used in its place.
                    var timeInfo = _timeZoneEventHandler.HandleEventTimeZone(panelId.Value);

                    lastReportedAcivityRecordDBLocalTime = timeInfo.PanelTime;
                    lastReportedAcivityRecordDBUtcTime = timeInfo.PanelUtcTime;
                }

                // A missing UTC time, or one whose year is earlier than the local time's year, is
                // replaced by the local time.
                if (lastReportedAcivityRecordDBUtcTime==null || lastReportedAcivityRecordDBUtcTime.Value.Year < lastReportedAcivityRecordDBLocalTime.Value.Year)
                {
                    lastReportedAcivityRecordDBUtcTime=lastReportedAcivityRecordDBLocalTime;
                }
                    
                // The heading carries the last stored time and fixed device and signal codes, and
                // sits before the file's activities.
                localCpData[0].cActvtData[i] = new ActvtDataCls();
                localCpData[0].cActvtData[i].dActvtDt = lastReportedAcivityRecordDBLocalTime.Value;
                localCpData[0].cActvtData[i].DateTimeUtc = lastReportedAcivityRecordDBUtcTime.Value;
                localCpData[0].cActvtData[i].iDevTypeId = 99;
                localCpData[0].cActvtData[i].iSigId = 1;
                localCpData[0].cActvtData[i].iCpDvId = 99;
                localCpData[0].cActvtData[i].iTemprtr = 0;
                i++;
            }

            //Add activities        
            if (activityMessage.Activities != null)
            {
                // The index i continues after the heading, so activities fill the slots that
                // follow it.
                for (Int32 j = 0; j < activityMessage.Activities.Length; ++j)
                {
                    localCpData[0].cActvtData[i] = new ActvtDataCls();
                    localCpData[0].cActvtData[i].dActvtDt = activityMessage.Activities[j].RecordTimeStamp;
                    localCpData[0].cActvtData[i].DateTimeUtc = activityMessage.Activities[j].RecordTimeStampUtc;
                    localCpData[0].cActvtData[i].iDevTypeId = (Int16)activityMessage.Activities[j].Activity;
                    localCpData[0].cActvtData[i].iSigId = (Int16)activityMessage.Activities[j].Detection;
                    localCpData[0].cActvtData[i].iCpDvId = (Int16)activityMessage.Activities[j].DeviceId;
                    localCpData[0].cActvtData[i].iTemprtr = 0;
                    localCpData[0].cActvtData[i].IsSupervisory = activityMessage.Activities[j].IsSupervisory;
                    i++;
                }
            }


            Int32 k = 0;
            // A Start record fills only the start times; every other record type fills only the
            // end times, and the remaining side stays null.
            if (activityMessage.PosaBlock.PoSARecords != null)
            {
                localCpData[0].cPoSAData = new PanelDetectionRecord[activityMessage.PosaBlock.PoSARecords.Length];
                foreach (PointOfSaleRecord poSa in activityMessage.PosaBlock.PoSARecords)
                {
                    localCpData[0].cPoSAData[k] = new PanelDetectionRecord();
                    localCpData[0].cPoSAData[k].DeviceId = poSa.ActivitySensorId;
                    if(poSa.poSARecordType == PoSARecordType.Start)
                    {
                        localCpData[0].cPoSAData[k].StartedDt = poSa.TimeStamp;
                        localCpData[0].cPoSAData[k].StartedUtcDate = poSa.UtcTimeStamp;
                    }
                    else
                    {
                        localCpData[0].cPoSAData[k].EndedDt = poSa.TimeStamp;
                        localCpData[0].cPoSAData[k].EndedUtcDate = poSa.UtcTimeStamp;
                    }
                    
                    localCpData[0].cPoSAData[k].ActivityTypeId = (UInt16)poSa.activityType;
                    localCpData[0].cPoSAData[k].StatusId = (UInt16)poSa.poSAStatusType;
                    localCpData[0].cPoSAData[k].RecordType = (UInt16)poSa.poSARecordType;
                    localCpData[0].cPoSAData[k].Sequence = poSa.Sequence;
                    k++;
                }
            }

            localCpData[0].ShouldAnalyze = activityMessage.AnalyzeBlock.ShouldAnalyze;
            // Saves only when there is something to write: any activity or heading record (i), any
            // PoSA record (k), or out-of-home data.
            if (i > 0 || k > 0 || activityMessage.OutOfHomeBlock.HasOOH) 
            {
                DataPrsrCls pPrsr = new DataPrsrCls(localCpData);
                // The connection Parse already opened is closed here before a new one is opened,
                // and Parser_Close in Parse closes the latest.
                this.Parser_Close();
                this.Parser_Connect();
                // Passes the versions, so Save2Db can create the panel or raise its stored
                // version.
                this.Save2Db(ref pPrsr, eventMessage: activityMessage, majorVersion: activityMessage.PanelVersionMajor, minorVersion: activityMessage.PanelVersionMinor, microVersion: activityMessage.PanelVersionPatch, shouldAnalyze: activityMessage.AnalyzeBlock.ShouldAnalyze, accuont: activityMessage.panelAccount, fileIdent: activityMessage.ProcFileName);
            }               
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// Bulk copies PoSA records, mapping each column by its own name. The file id goes into
        /// StartFileId when the record has a start time and into EndFileId when it has an end time.
        /// On failure it decrements the shared retry counter, sleeps and calls itself again while
        /// the counter is still positive; otherwise it throws.
        /// </summary>
        private void PoSABulkInsert(Int32 iCpId, PanelDetectionRecord[] items, String TableName, Int32? panelFileId)
        {
            

            DataTable myTable = new DataTable(TableName);
            myTable.Columns.Add("CpId", typeof(Int32));
            myTable.Columns.Add("DeviceId", typeof(Int32));
            myTable.Columns.Add("Started", typeof(DateTime));
            myTable.Columns.Add("Ended", typeof(DateTime));
            myTable.Columns.Add("Duration", typeof(double));
            myTable.Columns.Add("ActivityTypeId", typeof(Int32));
            myTable.Columns.Add("StatusId", typeof(Int32));
            myTable.Columns.Add("Sequence", typeof(Int32));
            myTable.Columns.Add("StartedUtc", typeof(DateTime));
            myTable.Columns.Add("EndedUtc", typeof(DateTime));
            myTable.Columns.Add("StartFileId", typeof(Int32));
            myTable.Columns.Add("EndFileId", typeof(Int32));

            foreach (var item in items)
            {
                myTable.Rows.Add(iCpId, item.DeviceId, item.StartedDt, item.EndedDt,
                    item.Duration, item.ActivityTypeId, item.StatusId, item.Sequence, item.StartedUtcDate, item.EndedUtcDate,
                    item.StartedDt.HasValue ? panelFileId : null , item.EndedDt.HasValue ? panelFileId : null);
            }
            try
            {
                using (var sbc = new SqlBulkCopy(CONECTION_STRING))
                {
                    sbc.DestinationTableName = myTable.TableName;
                    foreach (DataColumn item in myTable.Columns)
                    {
                        sbc.ColumnMappings.Add(item.ToString(), item.ToString());
                    }

                    sbc.WriteToServer(myTable);
                }
            }
            catch (Exception ex)
            {

                if (_enableExtraLoggingOfActivitynPosaData)
                {
                    //write off the posa data file and error
                    if (!Directory.Exists("temp"))
                        Directory.CreateDirectory("temp");

                    File.WriteAllText($"temp\\posa_{instanceGuid}_{myTable.TableName}_{iCpId}_ret-{_activityBulkInsertRetries}.txt", allText);
                    File.WriteAllText($"temp\\posa_{instanceGuid}_{myTable.TableName}_{iCpId}_ret-{_activityBulkInsertRetries}.err", ex.ToString());
                    String filePath = $"temp\\posa_{instanceGuid}_{myTable.TableName}_{iCpId}_ret-{_activityBulkInsertRetries}.xml";
                    myTable.WriteXml(filePath);
                }
                _poSaBulkInsertRetries--;
                if (_poSaBulkInsertRetries>0)
                {
                    System.Threading.Thread.Sleep(this._bulkInsertRetryIntervalMs);
                    PoSABulkInsert(iCpId, items, TableName, panelFileId);

                    // Reached only after the nested retry returned without throwing.
                    _logger.Warn(ex, "PoSaBulkInsertRetries", $"This exception was re-thrown after we have retried to bulk insert successfuly - fileid: {panelFileId}", string.Empty);
                }
                else
                    throw new Exception("This exception was re-thrown after we have exceeded the retries to bulk insert, this is a severe exception and requires code redesign", ex);
            }
        }

   
        /// <summary>
        /// Resolves every extender whose ShouldRun accepts the alert and notifies each one. Any
        /// exception is logged and not passed on, so the rest of alert handling still runs.
        /// </summary>
        private void NotifyExtendersOnNewEvent(IAlertMsg alertMsg)
        {
            try
            {
                var iList = IocManager.Instance.ResolveAll<IAdlEventHandlingNotifyExt>().Where(ext => ext.ShouldRun(alertMsg));
                foreach (var item in iList)
                {
                    item.Notify(alertMsg);
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "NotifyExtendersOnNewEvent");
            }
        }

        /// <summary>
        /// Bulk copies activity records into the named table, mapping each column by its own name.
        /// Temperature is written to ActvtParam2 as a string, and ActvtGroupId is left null.
        /// Retries work as in PoSABulkInsert, using the separate activity retry counter.
        /// </summary>
        private void ActivityBulkInsert(Int32 iCpId, ActvtDataCls[] items, String TableName, Int32? fileId)
        {
            DataTable myTable = new DataTable(TableName);
            myTable.Columns.Add("CpId", typeof(Int32));
            myTable.Columns.Add("DateTime", typeof(DateTime));
            myTable.Columns.Add("ActvtDevId", typeof(Int32));
            myTable.Columns.Add("ActvtSigId", typeof(Int32));
            myTable.Columns.Add("ActvtParam2", typeof(String));
            myTable.Columns.Add("iDevRoomId", typeof(Int32));
            myTable.Columns.Add("ActvtGroupId", typeof(Int32));
            myTable.Columns.Add("DateTimeUtc", typeof(DateTime));
            myTable.Columns.Add("FileId", typeof(Int32));
            myTable.Columns.Add("isSupervisory", typeof(Boolean));

            foreach (var item in items)
            {
                // A device type of 0 is stored as the panel device id plus NON_ADL_DV_GRP_OFFSET;
                // any other value is stored as the device type itself.
                myTable.Rows.Add(iCpId, item.dActvtDt, item.iDevTypeId == 0 ? item.iCpDvId + NON_ADL_DV_GRP_OFFSET : item.iDevTypeId, item.iSigId, item.iTemprtr, item.iCpDvId, null, item.DateTimeUtc, fileId, item.IsSupervisory);
            }
            
            // For raw activities, the last location is updated first. A failure there is logged,
            // and the bulk insert still goes ahead.
            if (TableName == ActivitiesRepository.RawActivities.ToString())
            {
                try
                {
                    IocManager.Instance.Resolve<IPanelsDataManagerAdl>().UpdateRawActivitiesLastLocation(iCpId, myTable);
                }
                catch (Exception ex)
                {
                    if (_enableExtraLoggingOfActivitynPosaData)
                    {
                        //write off the data file and error
                        if (!Directory.Exists("temp"))
                            Directory.CreateDirectory("temp");

                        File.WriteAllText($"temp\\raw_{instanceGuid}_{myTable.TableName}_{iCpId}.txt", allText);
                        File.WriteAllText($"temp\\raw_{instanceGuid}_{myTable.TableName}_{iCpId}.err", ex.ToString());
                        String filePath = $"temp\\raw_{instanceGuid}_{myTable.TableName}_{iCpId}.xml";
                        myTable.WriteXml(filePath);
                    }
                    _logger.Error(ex, $"UpdateRawActivitiesLastLocation for panel {iCpId} failed, proceceeding to bulk insert the rawactivities");
                }
            }


            

            try
            {
                
                using (var sbc = new SqlBulkCopy(CONECTION_STRING))
                {
                    sbc.DestinationTableName = myTable.TableName;
                    foreach (DataColumn item in myTable.Columns)
                    {
                        sbc.ColumnMappings.Add(item.ToString(), item.ToString());
                    }
                    sbc.WriteToServer(myTable);
                }
            }
            catch (Exception ex)
            {

                if (_enableExtraLoggingOfActivitynPosaData)
                {
                    //write off the data file and error
                    if (!Directory.Exists("temp"))
                        Directory.CreateDirectory("temp");

                    File.WriteAllText($"temp\\act_{instanceGuid}_{myTable.TableName}_{iCpId}_ret-{_activityBulkInsertRetries}.txt", allText);
                    File.WriteAllText($"temp\\act_{instanceGuid}_{myTable.TableName}_{iCpId}_ret-{_activityBulkInsertRetries}.err", ex.ToString());
                    String filePath = $"temp\\act_{instanceGuid}_{myTable.TableName}_{iCpId}_ret-{_activityBulkInsertRetries}.xml";
                    myTable.WriteXml(filePath);
                }
                // With the default of 2, the first failure leaves 1 and retries; a second failure
                // leaves 0 and throws.
                _activityBulkInsertRetries--;
                if (_activityBulkInsertRetries > 0)
                {
                    System.Threading.Thread.Sleep(this._bulkInsertRetryIntervalMs);
                    ActivityBulkInsert(iCpId, items, TableName, fileId);

                    _logger.Warn(ex, "ActivityBulkInsert", $"This exception was re-thrown after we have retried to bulk insert successfuly", string.Empty);
                }
                else
                    throw new Exception("This exception was re-thrown after we have exceeded the retries to bulk insert, this is a severe exception and requires code redesign", ex);
            }
        }

        private void SendEpaNotWornServerEvent(Int32 panelId, String account, String deviceRowId, TimeInfo time)
        {
            // Builds a server event payload and passes its event, with its serialized form, to the
            // resolved server event handler.
            var eventHandler = IocManager.Instance.Resolve<IServerEventHandler>();

            IServerEventServerMessagePayload serverEventPayload = this._serverMessagePayloadFactory.Build<IServerEventServerMessagePayload>();

            serverEventPayload.ServerEvent = CreateEpaNotWornServerEvent(account, deviceRowId, panelId, time);

            eventHandler.HandleNewEvent(serverEventPayload.ServerEvent, serverEventPayload.SerialzedServerEvent);
        }

        private IServerEvent CreateEpaNotWornServerEvent(String account, String deviceRowId, Int32 panelId, TimeInfo time)
        {
            var factory = IocManager.Instance.Resolve<IServerEventFactory>();

            // The panel times become the event's local and UTC times, and the sender is marked as
            // "Server".
            var serverEvent = factory.CreateServerEvent(ServerEventTypesEnum.EpaMissingCSR , null);
            serverEvent.PanelId = panelId;
            serverEvent.Account = account;
            serverEvent.DeviceId = deviceRowId;
            serverEvent.LocalTime = time.PanelTime;
            serverEvent.UtcTime = time.PanelUtcTime;
            serverEvent.ServerTime = time.ServerTime;
            serverEvent.ServerUtcTime = time.ServerUtcTime;
            serverEvent.SenderId = "Server";
            serverEvent.SenderType = "Server";

            return serverEvent;
        }
        #endregion

        #region IDisposable

        /// <summary>
        /// Releases nothing; the connection is closed by Parser_Close at the end of each public
        /// entry method.
        /// </summary>
        public void Dispose()
        {
        }

        #endregion
    }
}
