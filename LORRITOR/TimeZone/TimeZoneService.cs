/*
 * Builds time-zone data for panels with NodaTime, using a tzdb file named in a system parameter
 * and downloaded from a storage container, or NodaTime's bundled tzdb when none can be loaded. The
 * static constructor loads the id-to-Olson-name map from settings and then runs InitTzdb, which
 * sets the shared baseProvider. GetDataById and GetDataByName resolve a zone name and hand it to
 * GetDataBy, which scans the coming year of zone intervals for the next DST switch. A test entry
 * stored as a system parameter can answer for a matching id or name. UTCtoLocal and LocaltoUTC
 * convert times with the same provider and map.
 */
using NodaTime;
using NodaTime.TimeZones;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WeR.Infrastructure.Configuration;
using WeR.Infrastructure.StorageAccount;
using WeR.Infrastructure.Entites;
using WeR.Infrastructure.EnvironmentVariables;
using WeR.Infrastructure.Logging;
using WeR.Infrastructure.Logging.Entites;
using WeR.Infrastructure.Settings;
using WeR.Infrastructure.SystemParameters;
using WeR.Infrastructure.Infrastructure.Ioc;
using WeR.Infrastructure.Enums;

namespace LORRITOR.TimeZone
{
    public static class TimeZoneService
    {
        #region private members

        /// <summary>
        /// Guards the writes to baseProvider; the readers below take no lock.
        /// </summary>
        private static object thisLock = new object();

        /// <summary>
        /// Shared by every lookup and conversion; set by InitTzdb, which the static constructor
        /// runs first.
        /// </summary>
        private static IDateTimeZoneProvider baseProvider;
        /// <summary>
        /// Test override, assigned only after a downloaded tzdb file loads; otherwise it keeps its
        /// earlier value, null at start.
        /// </summary>
        private static PanelTimeZoneData _testPTZD = null;

        /// <summary>
        /// Key parts for the system parameter that holds the tzdb file name.
        /// </summary>
        private const string _tzdbKey = "LatestTzDbFile";
        private const string _tzdbInstanceId = "default";
        private const string _tzdbInstanceName = "TimeZone";


        /// <summary>
        /// Uses the same instance name and id as the tzdb key and differs only in the key itself.
        /// </summary>
        private const string _TestKey = "Test";
        private const string _TestInstanceId = "default";
        private const string _TestInstanceName = "TimeZone";


        /// <summary>
        /// Resolved from the IoC container on first access and then reused.
        /// </summary>
        private static ISystemParametersManager _systemParametersManager;
        private static ISystemParametersManager SystemParametersManager => 
            _systemParametersManager ?? (_systemParametersManager = IocManager.Instance.Resolve<ISystemParametersManager>());

        private static readonly Logger Logger = new Logger(typeof(TimeZoneService), WeRLogicalUnit.Admin);

        #endregion private members
        #region Public Properties

        /// <summary>
        /// Gets or sets the map of time zone id to Olson name.
        /// </summary>
        public static Dictionary<int, string> dicOlsonTypes { get; set; }

        #region LatestTestTimeZoneData
        /// <summary>
        /// Deserializes the JSON stored under the test key; gives null when the value is empty or
        /// when reading or parsing throws.
        /// </summary>
        private static PanelTimeZoneData LatestTestTimeZoneData
        {
            get
            {
                SystemParameterKey key = new SystemParameterKey(_TestKey, _TestInstanceName, _TestInstanceId);
                try
                {
                    string timeZoneJson;
                    SystemParametersManager.Get<string>(key, out timeZoneJson);
                    if (!string.IsNullOrEmpty(timeZoneJson))
                    {
                        return JsonConvert.DeserializeObject<PanelTimeZoneData>(timeZoneJson);
                    }
                    else
                        return null;
                }
                catch
                {
                    return null;
                }
            }
        }

        #endregion LatestTestTimeZoneData
        #region LatestTzDbVersion
        /// <summary>
        /// On failure, returns whatever the local holds: null unless Get had already assigned it.
        /// </summary>
        private static string LatestTzDbFile
        {
            get
            {
                string LatestTzDbFile = null;
                try
                {
                    SystemParameterKey key = new SystemParameterKey(_tzdbKey, _tzdbInstanceName, _tzdbInstanceId);
                    SystemParametersManager.Get<string>(key, out LatestTzDbFile);
                    return LatestTzDbFile;
                }
                catch
                {
                    return LatestTzDbFile;
                }
            }
        }
        #endregion
        #endregion Public Properties

        /// <summary>
        ///     Static Constructor.
        /// </summary>
        static TimeZoneService()
        {
            // A repeated TimeZoneId would make ToDictionary throw, so the type initializer would
            // fail.
            dicOlsonTypes = IocManager.Instance.Resolve<ISettingsDataManager>().GetTimeZones()
                .ToDictionary(o => o.TimeZoneId, o => o.OlsonName);
            InitTzdb();
        }


        /// <summary>
        /// Public, so it can be called again; each successful call replaces baseProvider for all
        /// later lookups.
        /// </summary>
        public static void InitTzdb()
        {
            try
            {
                string LatestTzDbFile = DownloadLatestTzDbFileToLocalPath();    
                // Null means no file name is configured; a missing file means it is neither cached
                // nor brought in by the download.
                if (string.IsNullOrEmpty(LatestTzDbFile) || !File.Exists(LatestTzDbFile))
                {
                    Logger.Info("TimeZoneService - CheckCache - TzDb path", "TzDb path empty- loading default from NodaTime");
                    lock (thisLock)
                    {
                         baseProvider = DateTimeZoneProviders.Tzdb;
                    }
                }
                else
                {
                    Logger.Info("TimeZoneService - CheckCache - Get New File", "new file was found in the DB, loading the TZDB");
                    // FromStream reads the whole stream, so the file can be closed once the source
                    // is built.
                    using (var input = File.OpenRead(LatestTzDbFile))
                    {
                        var source = TzdbDateTimeZoneSource.FromStream(input);
                        lock (thisLock)
                        {
                            baseProvider = new DateTimeZoneCache(source);
                        }
                        Logger.Info("TimeZoneService - CheckCache - End", "File Loaded");
                    }
                    // The test override is refreshed only on this path.
                    _testPTZD = LatestTestTimeZoneData;
                }
                
            }
            catch (Exception ex)
            {
                // Any failure is logged and swallowed, leaving baseProvider as it was; if none was
                // loaded yet, NodaTime's bundled tzdb is used.
                Logger.Error(ex, "TimeZoneService - CheckCache - Error");
                // Keeps a previously loaded provider instead of falling back to the bundled data.
                lock (thisLock)
                {
                    if (baseProvider == null)
                        baseProvider = DateTimeZoneProviders.Tzdb;
                }
            }
        }
        #region DownloadLatestTzDbFileToLocalPath
        /// <summary>
        /// Returns the expected path in the temp TZDB folder even when the download fails, so the
        /// caller must check File.Exists; the whole container is downloaded only when the file is
        /// not already there.
        /// </summary>
        private static string DownloadLatestTzDbFileToLocalPath()
        {
            Logger.Info("Starting to download tzdb file");
            string containerName = ConfigurationReaderHandler.Instance.GetValue(EnvironmentVariableTypesEnum.Storage_Container, string.Empty);
            Logger.Info($"Download files from container: {containerName}");
            string tzdbLocalDir = Path.Combine(Path.GetTempPath(), "TZDB");
            string latestTzDbFile = LatestTzDbFile;
            if (string.IsNullOrEmpty(latestTzDbFile))
                return null;
            string fileToCheck = Path.Combine(tzdbLocalDir, latestTzDbFile);
            if (!File.Exists(fileToCheck) && StorageAccountHelper.DownloadFilesFromContainerAsync(containerName, tzdbLocalDir))
            {
                Logger.Info("Download files from tzdb container finished");
            }
            return fileToCheck;
        }
        #endregion
        #region GetDataById
        /// <summary>
        /// The test override is checked before the map, so it can answer for an id that is absent
        /// from the map.
        /// </summary>
        public static PanelTimeZoneData GetDataById(int id)
        {
            Logger.DebugMethodEntrance(nameof(GetDataById), id);
            if (_testPTZD != null && id == _testPTZD.Id)
                return _testPTZD;

            if (!dicOlsonTypes.ContainsKey(id)) throw new Exception("olson id doesn't exist in the DB.");
            return GetDataBy(id, dicOlsonTypes[id]);
        }
        #endregion GetDataById
        #region GetDataByName
        /// <summary>
        /// Reverse lookup by value; if several ids share a name, the first entry found by
        /// enumeration supplies the id.
        /// </summary>
        public static PanelTimeZoneData GetDataByName(string name)
        {
            Logger.DebugMethodEntrance(nameof(GetDataByName), name);
            if (_testPTZD != null && name == _testPTZD.Name)
                return _testPTZD;

               if (!dicOlsonTypes.ContainsValue(name)) throw new Exception("olson name doesn't exist in the DB.");
            return GetDataBy(dicOlsonTypes.First(o => o.Value == name).Key, name);
        }
        #endregion GetDataByName
        #region GetDataBy
        private static PanelTimeZoneData GetDataBy(int id, string name)
        {
            Logger.DebugMethodEntrance(nameof(GetDataBy), new object[] { id, name });
            DateTimeZone timeZone = baseProvider[name];
            if (timeZone == null)
            {
                throw new Exception("No TimeZone Provider found");
            }
            Instant now = SystemClock.Instance.GetCurrentInstant();
            // The scan window runs from now to one year ahead.
            Duration fetchSpan = Duration.FromDays(365);
            List<ZoneIntervalLocalClass> intervals =
                timeZone.GetZoneIntervals(
                        now,
                        now.Plus(fetchSpan))
                    .Select(o => new ZoneIntervalLocalClass(o)).ToList();
            if (intervals.Any())
            {
                // The adjustment treats Dublin's summer as DST: a winter interval with standard +1
                // and savings -1 becomes standard 0 and savings 0, and a summer interval with
                // standard +1 and savings 0 becomes standard 0 and savings +1.
                if (name == "Europe/Dublin")
                {
                    foreach (ZoneIntervalLocalClass interval in intervals)
                    {
                        interval.Savings = interval.Savings.Plus(Offset.FromHours(1));
                        interval.StandardOffset = interval.StandardOffset.Minus(Offset.FromHours(1));

                    }
                }

                // Picks the earliest interval with positive savings in the window; a zone with no
                // DST there falls back to the first interval, the one containing now.
                var upcomingSwitch = intervals.Any(o => o.Savings.Ticks > 0)
                    ?
                    intervals.Where(o => o.Savings.Ticks > 0).OrderBy(o => o.Start).First()
                    :
                intervals.First();
                var savingTime = upcomingSwitch.Savings.ToTimeSpan();
                var timeZoneTime = upcomingSwitch.StandardOffset.ToTimeSpan();

                // Offsets are stored in minutes: +5:30 gives 5*60+30 = 330, and -3:30 gives
                // -3*60-30 = -210, since both TimeSpan parts carry the sign. An open-ended
                // interval maps to DateTime.MinValue or DateTime.MaxValue.
                var result = new PanelTimeZoneData()
                {
                    Id = id,
                    Name = name,
                    DayLightSavingOffSet = (savingTime.Hours * 60) + savingTime.Minutes,
                    TimeZoneOffSet = (timeZoneTime.Hours * 60) + timeZoneTime.Minutes,
                    StartDayLightSaving = upcomingSwitch.HasStart ? upcomingSwitch.Start.ToDateTimeUtc() : DateTime.MinValue,
                    EndDayLightSaving = upcomingSwitch.HasEnd ? upcomingSwitch.End.ToDateTimeUtc() : DateTime.MaxValue
                };
                // A DST interval still ahead gives ENTER_DST at its start; otherwise now lies
                // inside the chosen interval and the switch is EXIT_DST at its end, which for a
                // zone without DST is DateTime.MaxValue when that interval never ends.
                if (upcomingSwitch.HasStart && now <= upcomingSwitch.Start)
                {
                    result.SwitchDate = result.StartDayLightSaving;
                    result.OperationType = TimeZoneOperationType.ENTER_DST;
                }
                else
                {
                    result.SwitchDate = result.EndDayLightSaving;
                    result.OperationType = TimeZoneOperationType.EXIT_DST;
                }
                return result;
            }
            throw new Exception("No TimeZone Intervals found");
        }
        #endregion GetDataBy
        #region UTCtoLocal
        public static DateTime UTCtoLocal(DateTime dateTime, int timeZoneId)
        {
            // Only relabels the Kind as Utc so FromDateTimeUtc accepts it; the clock value is not
            // shifted. An unknown id throws from the dictionary indexer.
            dateTime = DateTime.SpecifyKind(dateTime, DateTimeKind.Utc);
            Instant instant = Instant.FromDateTimeUtc(dateTime);
            DateTimeZone timeZone = baseProvider[dicOlsonTypes[timeZoneId]];
            return instant.InZone(timeZone).ToDateTimeUnspecified();
        }
        #endregion UTCtoLocal
        #region LocaltoUTC
        /// <summary>
        /// The Kind of the input is ignored; the value is read as wall time in the zone.
        /// </summary>
        public static DateTime LocaltoUTC(DateTime dateTime, int timeZoneId)
        {
            LocalDateTime localDate = LocalDateTime.FromDateTime(dateTime);

            // AtLeniently shifts a time in a spring-forward gap forward by the gap length, so
            // 02:30 in a skipped 02:00-03:00 hour becomes 03:30; an ambiguous fall-back time takes
            // the earlier of its two mappings.
            return baseProvider[dicOlsonTypes[timeZoneId]].AtLeniently(localDate).ToDateTimeUtc();
        }
        #endregion LocaltoUTC

        /// <summary>
        /// Same check and message as GetDataById, but this one does not consult the test override.
        /// </summary>
        public static string GetOlsonName(int id)
        {
            if (!dicOlsonTypes.ContainsKey(id)) throw new Exception("olson id doesn't exist in the DB.");
            return dicOlsonTypes[id];
        }

        /// <summary>
        /// Mutable copy of an interval's offsets, so the Dublin adjustment can change Savings and
        /// StandardOffset while Start, End, HasStart and HasEnd still read through to the wrapped
        /// interval.
        /// </summary>
        private class ZoneIntervalLocalClass
        {
            public ZoneIntervalLocalClass(ZoneInterval interval)
            {
                IanaInterval = interval;
                Savings = interval.Savings;
                StandardOffset = interval.StandardOffset;

            }
            public ZoneInterval IanaInterval { get; set; }
            public Offset Savings { get; set; }
            public Offset StandardOffset { get; set; }

            public Instant Start => IanaInterval.Start;
            public Instant End => IanaInterval.End;

            public bool HasStart => IanaInterval.HasStart;
            public bool HasEnd => IanaInterval.HasEnd;
        }

    }
}
