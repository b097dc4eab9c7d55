/*
 * Resolves a panel's time zone data and builds TimeInfo values that pair panel local time and
 * panel UTC time with the database server's local and UTC times. Panel lookups turn a panel id or
 * panel account into a nullable zone id through the time zone data access, then into
 * PanelTimeZoneData through TimeZoneService, with a missing id giving null data.
 * HandleEventTimeZone(int), HandleEventTimeZoneWithDate and HandleEventTimeZoneByPatientId all go
 * through BaseHandleEventTimeZone. That method applies the stored zone offset when zone data
 * exists and otherwise falls back to the server machine's local-time conversion. GetDateTimeOffset
 * decodes a hex offset string into a nullable minute count, the same type
 * HandleEventTimeZone(int?, DateTime) takes.
 */
using System;
using System.Globalization;
using LORRITOR.TimeZone;
using WeR.Infrastructure.Entites;
using WeR.Infrastructure.Entites.TimeZone;
using WeR.Infrastructure.Enums;
using WeR.Infrastructure.Interfaces.TimeZone;
using WeR.Infrastructure.Interfaces.Reports.ADLProDayStory;
using WeR.Infrastructure.Interfaces.Helpers;
using WeR.Infrastructure.Attributes;
using WeR.Infrastructure.Aspects;

namespace BL.Settings.TimeZone
{
    public class TimeZoneEventHandler : ITimeZoneEventHandler
    {
        /// <summary>
        /// Supplies zone ids by panel id or panel account, and answers the vendor and time zone
        /// check.
        /// </summary>
        private readonly ITimeZoneServiceDataAccess _timeZoneServiceDataAccess;
        /// <summary>
        /// Used here only to map a patient to its panel id.
        /// </summary>
        private readonly IAdlProDayStoryReportDataAccess _adlProDayStoryReportDataAccess;

        public TimeZoneEventHandler(ITimeZoneServiceDataAccess timeZoneServiceDataAccess, IAdlProDayStoryReportDataAccess adlProDayStoryReportDataAccess)
        {
            _timeZoneServiceDataAccess = timeZoneServiceDataAccess;
            _adlProDayStoryReportDataAccess = adlProDayStoryReportDataAccess;
        }


        /// <summary>
        ///  Get Panel TimeZone and service by etc  SelectHospitalAccountDetails_Panel_TimeZone
        /// </summary>
        /// <param name="panelAccount"></param>
        /// <returns></returns>

        [TimeZoneExceptionHandlerAspect("Erorr on get getPanelTimeZoneIdByPanelAccount ,panelAccount ={0}")]
        public PanelTimeZoneData GetPanelTimeZoneServiceByPanelAccount(int panelAccount)
        {
            PanelTimeZoneData result;
            // Null when no zone is stored for the account; the nullable overload then returns null
            // without calling TimeZoneService.
            int? zoneId = _timeZoneServiceDataAccess.GetPanelTimeZoneIdByPanelAccount(panelAccount);

            result = GetPanelTimeZoneServiceByOlsonId(zoneId);

            return result;
        }

        /// <summary>
        /// Get Panel TimeZone and service by etc Patient_Shift_GetTimeZoneByPatientIdAdo
        /// </summary>
        /// <param name="panelId"></param>
        /// <returns></returns>
        [TimeZoneExceptionHandlerAspect("Erorr on get getPanelTimeZoneIdByPanelAccount ,panelId ={0}")]
        public PanelTimeZoneData GetPanelTimeZoneService(int panelId)
        {
            PanelTimeZoneData result;
            int? zoneId = _timeZoneServiceDataAccess.GetPanelTimeZoneId(panelId);

            result = GetPanelTimeZoneServiceByOlsonId(zoneId);

            return result;
        }

        /// <summary>
        /// Because int? does not convert implicitly to int, calls passing a nullable id bind to
        /// this overload. A missing id gives null data, so callers must handle a null result.
        /// </summary>
        [TimeZoneExceptionHandlerAspect("Erorr on get PanelTimeZoneServiceByOlsonId ,olsonId ={0}")]
        private PanelTimeZoneData GetPanelTimeZoneServiceByOlsonId(int? olsonId)
        {
            PanelTimeZoneData result;
            if (olsonId.HasValue)
            {
                result = TimeZoneService.GetDataById(olsonId.Value);
            }
            else
            {
                result = null;
            }

            return result;
        }
        
        /// <summary>
        /// Get Timezone By Service
        /// </summary>
        /// <param name="olsonId"></param>
        /// <returns></returns>
        [TimeZoneExceptionHandlerAspect("Erorr on get PanelTimeZoneServiceByOlsonId ,olsonId ={0}")]
        public PanelTimeZoneData GetPanelTimeZoneServiceByOlsonId(int olsonId)
        {
            PanelTimeZoneData result;
            result = TimeZoneService.GetDataById(olsonId);

            return result;
        }

        /// <summary>
        /// Get Timezone By Service
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        [TimeZoneExceptionHandlerAspect("Erorr on get PanelTimeZoneServiceByName ,olsonId ={0}")]
        public PanelTimeZoneData GetPanelTimeZoneServiceByName(string name)
        {
            PanelTimeZoneData result;
            result = TimeZoneService.GetDataByName(name);

            return result;
        }

        /// <summary>
        /// Get int offset time by  DateTimeOffset in Hex
        /// </summary>
        /// <param name="hexVal"></param>
        /// <returns></returns>
        [TimeZoneExceptionHandlerAspect("Erorr on get DateTimeOffset ,hexVal ={0}")]
        public  int? GetDateTimeOffset(string hexVal)
        {
            int? result;
            // "000" and "0000" mean no known offset. The null result makes
            // HandleEventTimeZone(int?, DateTime) treat its time as server-local.
            if(hexVal=="000" || hexVal=="0000")
            {
                result = default(int?);
            }
            else if (hexVal == "999" || hexVal == "0999")
            {
                // "999" and "0999" mean a zero offset, so the time is used as both UTC and panel
                // time.
                result = 0;
            }
            else
            {
                // A plain hex minute count, for example "078" gives 120. Non-hex text throws a
                // FormatException here.
                int offset = int.Parse(hexVal, NumberStyles.HexNumber);
                // Values above 1440, the minutes in a day, are read as a negative 16-bit two's
                // complement number.
                if (offset > 1440)
                {
                    // A three-digit string gets a leading F so the sign extends. For example,
                    // "F88" is 3976, becomes "FF88", and Int16 parses that as -120. Strings longer
                    // than four digits overflow Int16 and throw.
                    if (hexVal.Length == 3)
                    {
                        hexVal = string.Format("F{0}", hexVal);
                    }
                    offset = Int16.Parse(hexVal, NumberStyles.HexNumber);
                }

                result = offset;
            }

            return result;
        }

        /// <summary>
        /// calc Panel TimeZone, Utc TimeZone and Server TimeZone by time 
        /// </summary>
        /// <param name="offsetFromUtc"></param>
        /// <param name="time"></param>
        /// <returns></returns>
        [TimeZoneExceptionHandlerAspect("Erorr on get TimeInfo ,offsetFromUtc={0},time={1}")]
        public TimeInfo HandleEventTimeZone(int? offsetFromUtc, DateTime time)
        {
            TimeInfo result;

            TimeInfo timeInfo = default(TimeInfo);

            // With an offset, the incoming time is taken as UTC and shifted. For example, offset
            // 120 and time 10:00 give PanelTime 12:00. OffsetFromUtc is left at its default in
            // both branches.
            if (offsetFromUtc.HasValue)
            {
                timeInfo.PanelUtcTime = time;
                timeInfo.PanelTime = timeInfo.PanelUtcTime.AddMinutes(offsetFromUtc.Value);

            }
            else
            {
                // Without an offset, the time is treated as panel local time. ToUniversalTime
                // converts it by the server machine's local zone unless its Kind is already Utc.
                timeInfo.PanelTime = time;
                timeInfo.PanelUtcTime = timeInfo.PanelTime.ToUniversalTime();
            }

            // Server times come from two separate provider calls on every invocation, so they
            // reflect the moment of the call and not the event time.
            timeInfo.ServerTime = DateTimeService.Get(DateTimeProviderTypeEnum.DatabaseTime).Value;
            timeInfo.ServerUtcTime = DateTimeService.Get(DateTimeProviderTypeEnum.DatabaseUtcTime).Value;

            result = timeInfo;

            return result;
        }

        /// <summary>
        /// calc Panel TimeZone, Utc TimeZone and Server TimeZone by base time (patient time) 
        /// SelectHospitalAccountDetails_Patient_TimeZone, UserInfo_Panel_TimeZone_Get
        /// </summary>
        /// <param name="patientId"></param>
        /// <returns></returns>
        [TimeZoneExceptionHandlerAspect("Erorr on get TimeInfo  by patient id , patientId={0} ")]
        public TimeInfo HandleEventTimeZoneByPatientId(int patientId)
        {
            TimeInfo result;
            // The patient's panel is resolved first, then handled at the current database time.
            int panelId = _adlProDayStoryReportDataAccess.GetPanelIdByPatientId(patientId);
            result = HandleEventTimeZone(panelId);

            return result;

        }


        /// <summary>
        /// Handle time zone by Panel Id, with base time On specific date
        /// </summary>
        /// <param name="panelId"></param>
        /// <param name="baseTime"></param>
        /// <returns></returns>
        [TimeZoneExceptionHandlerAspect("Erorr on get HandleEventTimeZone ,panelId={0},baseTime={1}")]
        public TimeInfo HandleEventTimeZoneWithDate(int panelId, DateTime baseTime)
        {
            TimeInfo result;
            // When the panel has zone data, baseTime is read as UTC; otherwise it is read as
            // server-local time.
            result = BaseHandleEventTimeZone(panelId, baseTime);

            return result;


        }

        /// <summary>
        /// Pass-through to the data access layer; no time zone data is loaded here.
        /// </summary>
        [TimeZoneExceptionHandlerAspect("Erorr on get CheckTimeZoneForVendor ,vendorId={0},timeZoneId={1}")]
        public  bool CheckTimeZoneForVendor(int vendorId,int timeZoneId)
        {
            bool result;
            result= _timeZoneServiceDataAccess.CheckTimeZoneForVendor(vendorId, timeZoneId);
            return result;
        }

        [TimeZoneExceptionHandlerAspect("Erorr on get HandleEventTimeZone ,panelId={0}")]
        /// <summary>
        /// Handle time zone by Panel Id, with base time On current time
        /// </summary>
        /// <param name="panelId"></param>
        /// <returns></returns>
        public TimeInfo HandleEventTimeZone(int panelId)
        {
            TimeInfo result;
            // A null base time makes BaseHandleEventTimeZone use the current database time.
            result = BaseHandleEventTimeZone(panelId, default(DateTime?));

            return result;
        }


        [TimeZoneExceptionHandlerAspect("Erorr on get BaseHandleEventTimeZone ,panelId={0},baseTime={1}")]
        private TimeInfo BaseHandleEventTimeZone(int panelId, DateTime? baseTime)
        {
            TimeInfo result;
            TimeInfo timeInfo = default(TimeInfo);

            // Null when the panel has no stored zone id, which selects the server-local branch
            // below.
            PanelTimeZoneData panelTimeZone = GetPanelTimeZoneService(panelId);
            if (panelTimeZone != null)
            {
                if (!baseTime.HasValue)
                {
                    // With zone data, the default base is the database UTC time, because the
                    // offset below is added to a UTC value.
                    baseTime = DateTimeService.Get(DateTimeProviderTypeEnum.DatabaseUtcTime).Value;
                }

                // The daylight saving offset is added whenever OperationType is WinterSummerTime,
                // without checking baseTime's date. For example, 120 plus 60 gives 180 minutes.
                int offset = panelTimeZone.TimeZoneOffSet + (panelTimeZone.OperationType == TimeZoneOperationType.WinterSummerTime ? panelTimeZone.DayLightSavingOffSet : 0);

                timeInfo.PanelUtcTime = baseTime.Value;
                timeInfo.PanelTime = timeInfo.PanelUtcTime.AddMinutes(offset);
                timeInfo.OffsetFromUtc = offset;

            }
            else
            {
                if (!baseTime.HasValue)
                {
                    // Without zone data, the default base is the database local time, so the
                    // server's own zone stands in for the panel's.
                    baseTime = DateTimeService.Get(DateTimeProviderTypeEnum.DatabaseTime).Value;
                }

                timeInfo.PanelTime = baseTime.Value;
                timeInfo.PanelUtcTime = timeInfo.PanelTime.ToUniversalTime();
                TimeSpan diff = timeInfo.PanelTime - timeInfo.PanelUtcTime;
                // The offset is taken from the machine's local conversion. For example, local
                // 12:00 against UTC 10:00 gives 120.
                timeInfo.OffsetFromUtc = (int)diff.TotalMinutes;

            }

            // Filled for both branches, like in HandleEventTimeZone(int?, DateTime).
            timeInfo.ServerTime = DateTimeService.Get(DateTimeProviderTypeEnum.DatabaseTime).Value;
            timeInfo.ServerUtcTime = DateTimeService.Get(DateTimeProviderTypeEnum.DatabaseUtcTime).Value;

            result = timeInfo;

            return result;
        }

 
    }
}
