/*
 * Checks parser handlers from the container against rows in the parser tables and against computed
 * times, with the fixed time Time as the reference. Each database test adds its own panel and
 * reads back only that panel's rows, ordered so the expected arrays line up. The time zone tests
 * compare TimeInfo's panel and UTC times in three cases: from a hex offset, from a panel's stored
 * zone, and with no offset.
 */
using BL.PanelDetections.Alert;
using LORRITOR.Zeus.Core.Model.Enums;
using WeR.Infrastructure.Entites.TimeZone;
using WeR.Infrastructure.Enums;
using WeR.Infrastructure.Interfaces.Panel;
using WeR.Infrastructure.Interfaces.TimeZone;
using Xunit;

namespace Zeus.Tests;

/// <summary>
/// The rules the parser's jobs rest on, through the program's registrations: data-lost periods,
/// the pairing of out-of-home records, the split of step counts over hours, and a panel's time from
/// its offset from UTC.
/// </summary>
public class ParserRulesTests
{
    /// <summary>
    /// 8:30 on 1 March 2024 with DateTimeKind.Unspecified, which ToUniversalTime treats as the
    /// machine's local time.
    /// </summary>
    private static readonly DateTime Time = new(2024, 3, 1, 8, 30, 0);

    static ParserRulesTests()
    {
        ParserDatabase.Prepare();
    }

    [Fact]
    public void DataLostPeriodKeepsItsFirstStartAndClosesOnItsEnd()
    {
        var handler = ProgramContainer.Instance.Resolve<IDataLostHanlder>();
        var (_, panelId) = ParserDatabase.AddPanel();

        handler.HandleDataLostStart(panelId, Time, Time.AddHours(-2), DataLostPeriodTypes.Estimated);
        // A start while a period is open is ignored, so the call at Time+1h leaves the first row's
        // Started at Time.
        handler.HandleDataLostStart(panelId, Time.AddHours(1), Time.AddHours(-1), DataLostPeriodTypes.Estimated);
        // The end closes that row 150 seconds after its start, stored as a Duration of 150.0.
        handler.HandleDataLostEnd(panelId, Time.AddSeconds(150), Time.AddHours(-2).AddSeconds(150));
        // A start after the end opens a new row with no end and a Duration of 0.0.
        handler.HandleDataLostStart(panelId, Time.AddHours(3), Time.AddHours(1), DataLostPeriodTypes.Estimated);

        Assert.Equal(
            new[] { new object[] { Time, Time.AddSeconds(150), 150.0 }, new object[] { Time.AddHours(3), DBNull.Value, 0.0 } },
            ParserTests.Rows("SELECT Started, Ended, Duration FROM PanelDataLostPeriodTbl WHERE CpId = @panelId ORDER BY Id", ("@panelId", panelId)));
    }

    [Fact]
    public void OutOfHomeRecordsCloseTheOpenPeriodAndPairIntoPeriods()
    {
        var handler = ProgramContainer.Instance.Resolve<IOutOfHomeHanlder>();
        var (_, panelId) = ParserDatabase.AddPanel();
        // An open period that started two hours before Time is already stored, with StatusId 1.
        AdlDatabase.Execute("INSERT INTO PanelOutOfHomeTbl (CpId, DeviceId, Started, StartedUtc, StatusId) VALUES (@panelId, 0, @started, @started, 1)", ("@panelId", panelId), ("@started", Time.AddHours(-2)));
        // The records are 8:00, 9:00, 9:30 and 10:00 by their fields, marked at home, out, home
        // and out; Record puts each an hour later as local time.
        var block = new OOHBlock { PanelId = panelId, OOHRecords = new IOOHData[] { Record(8, 0, false), Record(9, 0, true), Record(9, 30, false), Record(10, 0, true) } };

        handler.HandleOutOfHomeRecordList(block);

        // Stored times are local. The 8:00 at-home record closes the old period at 9:00 (Time+30
        // min), 9:00 to 9:30 gives the closed period Time+90 to Time+120, and the last out record
        // opens one at Time+150.
        Assert.Equal(
            new[]
            {
                new object[] { Time.AddHours(-2), Time.AddMinutes(30), (int)OutOfHomeStatusTypes.Closed },
                new object[] { Time.AddMinutes(90), Time.AddMinutes(120), (int)OutOfHomeStatusTypes.Closed },
                new object[] { Time.AddMinutes(150), DBNull.Value, (int)OutOfHomeStatusTypes.Open }
            },
            ParserTests.Rows("SELECT Started, Ended, StatusId FROM PanelOutOfHomeTbl WHERE CpId = @panelId ORDER BY Id", ("@panelId", panelId)));
    }

    [Fact]
    public void StepsOfTheThreeEightHourPeriodsAreSplitOverTheHoursTheyCover()
    {
        var handler = ProgramContainer.Instance.Resolve<IResidentHourlyStepRecordHandler>();
        var (_, panelId) = ParserDatabase.AddPanel();

        // 800, 200 and 100 steps fall on the three eight-hour periods before Time, oldest first:
        // 100, 25 and 12.5 steps an hour.
        handler.SaveAlertData(panelId, Time, 800, 200, 100, new TimeInfo { PanelTime = Time, PanelUtcTime = Time, ServerTime = Time, ServerUtcTime = Time }, 1, 1);

        var hours = ParserTests.Rows("SELECT DailyHour, StepCount, MinutePartOfHour FROM ResidentHourlyStepTbl WHERE CpId = @panelId ORDER BY DailyHour", ("@panelId", panelId));
        // Hourly rows start on whole hours, so the 24 hours back from 8:30 span 25 rows, with only
        // 30 minutes in the first and the last.
        Assert.Equal(25, hours.Count);
        Assert.Equal(new object[] { Time.AddHours(-24).AddMinutes(-30), 50, 30 }, hours[0]);
        Assert.Equal(new object[] { Time.AddHours(-17).AddMinutes(-30), 100, 60 }, hours[7]);
        // An hour across a period border adds both halves: 50 + 12.5 gives 62, and 12.5 + 6.25
        // gives 18, with fractions dropped.
        Assert.Equal(new object[] { Time.AddHours(-16).AddMinutes(-30), 62, 60 }, hours[8]);
        Assert.Equal(new object[] { Time.AddHours(-8).AddMinutes(-30), 18, 60 }, hours[16]);
        // The last hour holds only half of 12.5, kept as 6.
        Assert.Equal(new object[] { Time.AddMinutes(-30), 6, 30 }, hours[24]);
    }

    /// <summary>
    /// The panel gives its offset in hex minutes ("E20" is -480 on twelve bits); "999" is an offset
    /// of zero, and "000" none, when the time is the panel's local time.
    /// </summary>
    [Theory]
    [InlineData("078", 2024, 3, 1, 10, 30)]
    [InlineData("E20", 2024, 3, 1, 0, 30)]
    [InlineData("FE20", 2024, 3, 1, 0, 30)]
    [InlineData("999", 2024, 3, 1, 8, 30)]
    public void PanelTimeIsItsUtcTimeMovedByItsOffset(string offset, int year, int month, int day, int hour, int minute)
    {
        var handler = ProgramContainer.Instance.Resolve<ITimeZoneEventHandler>();

        // 0x078 is 120 minutes, so 8:30 UTC becomes 10:30 panel time. "E20" and "FE20" are both
        // -480 minutes, giving 0:30, and the UTC time stays Time.
        var timeInfo = handler.HandleEventTimeZone(handler.GetDateTimeOffset(offset), Time);

        Assert.Equal((new DateTime(year, month, day, hour, minute, 0), Time), (timeInfo.PanelTime, timeInfo.PanelUtcTime));
    }

    /// <summary>
    /// A panel's time in its zone now: daylight saving is in force in Rome or in Sydney, whatever
    /// the day, and Tokyo has none.
    /// </summary>
    [Theory]
    [InlineData(ParserDatabase.RomeTimeZoneId, "Europe/Rome")]
    [InlineData(ParserDatabase.SydneyTimeZoneId, "Australia/Sydney")]
    [InlineData(ParserDatabase.TokyoTimeZoneId, "Asia/Tokyo")]
    public void PanelTimeInItsZoneHasTheZonesOffsetNow(int timeZoneId, string zone)
    {
        // The panel's zone goes in its TimeZoneId column; the overload that takes only the panel
        // id reads it.
        var (_, panelId) = ParserDatabase.AddPanel("TimeZoneId", timeZoneId);

        var timeInfo = ProgramContainer.Instance.Resolve<ITimeZoneEventHandler>().HandleEventTimeZone(panelId);

        // The check uses the system zone's offset at the returned UTC time, so it holds whether or
        // not daylight saving is in force that day.
        Assert.Equal(TimeZoneInfo.FindSystemTimeZoneById(zone).GetUtcOffset(timeInfo.PanelUtcTime), timeInfo.PanelTime - timeInfo.PanelUtcTime);
    }

    [Fact]
    public void PanelTimeWithoutOffsetIsLocal()
    {
        var handler = ProgramContainer.Instance.Resolve<ITimeZoneEventHandler>();

        var timeInfo = handler.HandleEventTimeZone(handler.GetDateTimeOffset("000"), Time);

        // With "000" the given time is taken as the panel's local time, and its UTC time comes
        // from the machine's local zone.
        Assert.Equal((Time, Time.ToUniversalTime()), (timeInfo.PanelTime, timeInfo.PanelUtcTime));
    }

    /// <summary> A record of the day of Time, stamped in UTC, an hour behind the panel's local time. </summary>
    private static OOHData Record(int hour, int minute, bool isOutOfHome)
    {
        // Year is given in two digits, 24 for 2024; the fields must match Time's date for the
        // periods above to fall on it.
        var record = new OOHData { Year = 24, Month = 3, Day = 1, Hours = hour, Minutes = minute, IsOutOfHome = isOutOfHome };
        record.LocalDateTime = record.UtcDateTime.AddHours(1);
        return record;
    }
}
