using System.Data.SqlClient;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using BL.PanelDetections.ParsingMessageConsumer;
using LORRITOR.Zeus.Core.Model.Enums;
using ServiceBroker.Infrastructure.Enums;
using ServiceBroker.Infrastructure.Interfaces;
using ServiceBroker.Infrastructure.Interfaces.Payloads;
using ServiceBroker.Infrastructure.Messages.Payloads;
using WeR.Infrastructure.Interfaces.AdlEventModel;
using Xunit;

namespace Zeus.Tests;

/// <summary>
/// The parser's jobs through ParserMessageConsumer.HandleMessage, with panel messages made here:
/// what each job stores, and what it publishes (seen on a test service of the logic unit; every
/// alert publishes its real-time alert).
/// </summary>
[Collection(ServiceBrokerFileCollection.Name)]
public sealed class ParserTests : IDisposable
{
    static ParserTests()
    {
        ParserDatabase.Prepare();
    }

    private readonly ParserMessageConsumer _consumer = new(null, null, null, null);
    private readonly BrokerTestService _realTimeAlerts = new("Parser");

    [Fact]
    public void RawDataReportStoresHourlyStepsAndComplianceAndPublishesTheRealTimeAlert()
    {
        var (account, panelId) = ParserDatabase.AddPanel("EpaComplianceNotificationInHours", 8);
        var deviceId = Convert.ToInt32(AdlDatabase.Execute("INSERT INTO AdlDeviceTbl (CpId, DeviceId, DeviceFamily) VALUES (@panelId, 1, 1); SELECT SCOPE_IDENTITY()", ("@panelId", panelId)));
        var alert = Alert(account, "IRD", "001" + "FFF000" + "0320" + "00C8" + "0064");

        var response = _consumer.HandleMessage(Payload<IAlertByteServerMessagePayload>(Encoding.ASCII.GetBytes(alert)));

        Assert.Equal(MessageConsumerResponseTypes.Ok, response.ResponseType);
        var published = Assert.IsAssignableFrom<IAlertRtProcServerMessagePayload>(_realTimeAlerts.Consumer.Next());
        Assert.Equal((panelId, 1, "EHCPV", alert, new DateTime(2024, 3, 1, 10, 30, 0)), (published.iCpId, published.iDevId, published.iType, published.originalMsg, published.dTime));
        Assert.Equal(25L, AdlDatabase.Execute("SELECT COUNT(*) FROM ResidentHourlyStepTbl WHERE CpId = @panelId", ("@panelId", panelId)));
        Assert.Equal(24L, AdlDatabase.Execute("SELECT COUNT(*) FROM ResidentHourlyEpaComplianceTbl WHERE DeviceId = @deviceId", ("@deviceId", deviceId)));
    }

    /// <summary>
    /// An ALA alert at 10:30 panel time is graded on its panel's report rules whose periods have
    /// ended by then. The morning's living-room time (rule grade 6) counts only where the day's
    /// activities show someone at home: its actions in the period add up to 45 minutes, low
    /// against 60 less 10 (a warning). The night's first bedroom start (rule grade 9), 23:30, is
    /// late against 22:30 plus 0.5 hours (a warning). Two alerting rules, each a warning (8), the
    /// highest rule grade 9: 2 / 5 * 10 * 0.2 + 8 * 0.3 + 9 * 0.5 = 7.7.
    /// </summary>
    [Fact]
    public void LowActivityAlertIsPublishedWithTheGradeOfItsPanelsReportRules()
    {
        var (account, panelId) = PanelWithReportRules((6, 2, "Duration", "07:00:00", "10:00:00", 6, 1, "Minutes", 60, 10, 30), (3, 2, "Start time", "22:00:00", "07:00:00", 9, 2, "Time", 22.5, 0.5, 1.5));
        var panel = ("@panelId", (object)panelId);
        AdlDatabase.Execute("INSERT INTO ActvtDevTbl (ActivityDevId, ActivityDevType) VALUES (6, 'LIVING_ROOM_SENSOR'), (3, 'BEDROOM_SENSOR')");
        AdlDatabase.Execute("INSERT INTO ActionTbl (iCpId, iDevId, StartTime, EndTime, Duration) VALUES " +
            "(@panelId, 6, '2024-03-01 07:30:00', '2024-03-01 07:50:00', 20), (@panelId, 6, '2024-03-01 08:15:00', '2024-03-01 08:40:00', 25), " +
            "(@panelId, 6, '2024-03-01 12:00:00', '2024-03-01 12:30:00', 30), (@panelId, 6, '2024-02-29 07:30:00', '2024-02-29 08:30:00', 60), " +
            "(@panelId, 3, '2024-02-29 23:30:00', '2024-03-01 06:30:00', 420)", panel);
        // Front door (device 2) before and after the day, three other activities between them.
        AdlDatabase.Execute("INSERT INTO actvtTbl (CpId, [DateTime], ActvtDevId) VALUES (@panelId, '2024-02-29 20:00:00', 2), (@panelId, '2024-03-01 06:45:00', 3), " +
            "(@panelId, '2024-03-01 07:35:00', 6), (@panelId, '2024-03-01 08:20:00', 6), (@panelId, '2024-03-02 08:00:00', 2)", panel);

        Assert.Equal(7.7, PublishedLowActivityGrade(account), 10);
    }

    /// <summary>
    /// Upper-limit rules (threshold type 2) of a daytime period and of a combined bathroom. The first
    /// kitchen start, 08:15, is late against 6.5 plus 1 hour (a warning, grade 7). The combined
    /// bathroom's 60 minutes less the 10-minute restroom visit inside it, 50, is high against 30 plus
    /// 15 (a warning, grade 6; 60 would be very high): 2 / 5 * 10 * 0.2 + 8 * 0.3 + 7 * 0.5 = 6.7.
    /// </summary>
    [Fact]
    public void LowActivityAlertMeasuresDaytimeStartTimeAndCombinedBathroomRules()
    {
        var (account, panelId) = PanelWithReportRules((8, 2, "Start time", "05:00:00", "09:00:00", 7, 2, "Time", 6.5, 1, 2), (5, 3, "Duration", "07:00:00", "10:00:00", 6, 2, "Minutes", 30, 15, 25));
        var panel = ("@panelId", (object)panelId);
        AdlDatabase.Execute("INSERT INTO ActvtDevTbl (ActivityDevId, ActivityDevType) VALUES (8, 'KITCHEN_SENSOR'), (5, 'BATHROOM_SENSOR')");
        AdlDatabase.Execute("INSERT INTO InstallationTbl (iCpId, iDevRoomId, iAssociatedDevGroup) VALUES (@panelId, 7, 20)", panel);
        AdlDatabase.Execute("INSERT INTO ActionTbl (iCpId, iDevId, StartTime, EndTime, Duration) VALUES (@panelId, 8, '2024-03-01 08:15:00', '2024-03-01 08:45:00', 30)", panel);
        AdlDatabase.Execute("INSERT INTO ClusterTbl (iCpId, iDevId, StartTime, EndTime, Duration) VALUES " +
            "(@panelId, 20, '2024-03-01 07:00:00', '2024-03-01 08:00:00', 60), (@panelId, 4, '2024-03-01 07:20:00', '2024-03-01 07:30:00', 10)", panel);

        Assert.Equal(6.7, PublishedLowActivityGrade(account), 10);
    }

    [Theory]
    [InlineData("00", 4)]
    [InlineData("05", 3)]
    public void ConfigurationFileDownloadResultPublishesThePushConfigState(string result, int pushConfigState)
    {
        var (account, _) = ParserDatabase.AddPanel();
        using var pushConfigStates = new BrokerTestService("PushConfigState");

        _consumer.HandleMessage(Payload<IAlertByteServerMessagePayload>(Encoding.ASCII.GetBytes(Alert(account, "IRS", "CF" + "99" + result + "0000002A"))));

        var published = Assert.IsAssignableFrom<IPushConfigPanelStateServerMessagePayload>(pushConfigStates.Consumer.Next());
        Assert.Equal((account, pushConfigState, 42), (published.PanelAccount, published.PushConfigState, published.ConfigurationSetId));
    }

    [Fact]
    public void TimeZoneRequestPublishesTheModifyTimeZoneCommand()
    {
        var (account, panelId) = ParserDatabase.AddPanel("TimeZoneId", ParserDatabase.RomeTimeZoneId);
        var vendorId = AdlDatabase.NextNumber();
        AdlDatabase.Execute("UPDATE CpTbl SET VendorId = @vendorId WHERE CpId = @panelId", ("@vendorId", vendorId), ("@panelId", panelId));
        AdlDatabase.Execute("INSERT INTO VendorTbl (VendorId, PanelTimeZoneChangeInterval) VALUES (@vendorId, 15)", ("@vendorId", vendorId));
        using var panelCommands = new BrokerTestService("PanelCommands");

        _consumer.HandleMessage(Payload<IAlertByteServerMessagePayload>(Encoding.ASCII.GetBytes(Alert(account, "TZC", ParserDatabase.RomeTimeZoneId.ToString("X4")))));

        var published = Assert.IsAssignableFrom<IModifyPanelTimeZoneDataCommandPayload>(panelCommands.Consumer.Next());
        Assert.Equal((account, panelId, 15, "Europe/Rome"), (published.PanelAccount, published.PanelId, published.PanelTimeZoneChangeInterval, published.TimeZone.Name));
        Assert.Equal(true, AdlDatabase.Execute("SELECT TimeZoneSupport FROM CpTbl WHERE CpId = @panelId", ("@panelId", panelId)));
    }

    [Fact]
    public void ActivityFileStoresItsActivitiesAndOutOfHomePeriod()
    {
        var account = AdlDatabase.NextNumber().ToString("D8");
        var activities = new byte[] { 1, 8, 5, 0, 3, 0x45, 1, 8, 50, 30, 4, 0x06 };
        var outOfHome = new byte[] { 24, 3, 1, 8, 10, 0, 1, 24, 3, 1, 8, 40, 0, 0 };

        var response = _consumer.HandleMessage(Payload<IActivitiesByteServerMessagePayload>(ActivityFile(account, "0", activities, outOfHome)));

        Assert.Equal(MessageConsumerResponseTypes.Ok, response.ResponseType);
        var panelId = Convert.ToInt32(AdlDatabase.Execute("SELECT CpId FROM CpTbl WHERE Account = @account", ("@account", account)));
        Assert.Equal(
            new[] { new object[] { new DateTime(2024, 3, 1, 8, 5, 0), 5, 3 }, new object[] { new DateTime(2024, 3, 1, 8, 50, 30), 6, 4 } },
            Rows("SELECT [DateTime], ActvtDevId, iDevRoomId FROM ActivitiesGate01 WHERE CpId = @panelId ORDER BY [DateTime]", ("@panelId", panelId)));
        Assert.Equal(
            new[] { new object[] { new DateTime(2024, 3, 1, 8, 10, 0), new DateTime(2024, 3, 1, 8, 40, 0), 1800.0, (int)OutOfHomeStatusTypes.Closed } },
            Rows("SELECT StartedUtc, EndedUtc, Duration, StatusId FROM PanelOutOfHomeTbl WHERE CpId = @panelId", ("@panelId", panelId)));
    }

    [Fact]
    public void OutOfHomeFileWithoutActivitiesStoresItsPeriod()
    {
        var (account, panelId) = ParserDatabase.AddPanel();
        var outOfHome = new byte[] { 24, 3, 1, 8, 10, 0, 1, 24, 3, 1, 8, 40, 0, 0 };

        _consumer.HandleMessage(Payload<IActivitiesByteServerMessagePayload>(ActivityFile(account, "0", null, outOfHome)));

        Assert.Equal(1800.0, AdlDatabase.Execute("SELECT Duration FROM PanelOutOfHomeTbl WHERE CpId = @panelId", ("@panelId", panelId)));
    }

    [Fact]
    public void StructuredActivitiesAreStoredInTheirOrder()
    {
        var (account, panelId) = ParserDatabase.AddPanel();
        var payload = ProgramContainer.Instance.Resolve<IServerMessagePayloadFactory>().Build<IActivitiesServerMessagePayload>();
        payload.PanelSerial = account;
        payload.Activities.Add(Activity(2, new DateTime(2024, 3, 1, 9, 0, 0), 3, 7));
        payload.Activities.Add(Activity(1, new DateTime(2024, 3, 1, 8, 0, 0), 0, 2));

        var response = _consumer.HandleMessage(payload);

        Assert.Equal(MessageConsumerResponseTypes.Ok, response.ResponseType);
        Assert.Equal(
            new[] { new object[] { new DateTime(2024, 3, 1, 8, 0, 0), 102, 2 }, new object[] { new DateTime(2024, 3, 1, 9, 0, 0), 3, 7 } },
            Rows("SELECT [DateTime], ActvtDevId, iDevRoomId FROM ActivitiesGate01 WHERE CpId = @panelId ORDER BY [DateTime]", ("@panelId", panelId)));

        // A panel not yet in CpTbl is added, and its activities are stored under it.
        payload.PanelSerial = AdlDatabase.NextNumber().ToString("D8");
        Assert.Equal(MessageConsumerResponseTypes.Ok, _consumer.HandleMessage(payload).ResponseType);
        Assert.Equal(2L, AdlDatabase.Execute("SELECT COUNT(*) FROM ActivitiesGate01 INNER JOIN CpTbl ON ActivitiesGate01.CpId = CpTbl.CpId WHERE Account = @account", ("@account", payload.PanelSerial)));
    }

    [Fact]
    public void MalformedMessagesAreAnsweredAndTheNextOneIsParsed()
    {
        var (account, panelId) = ParserDatabase.AddPanel();

        var malformedAlert = _consumer.HandleMessage(Payload<IAlertByteServerMessagePayload>(Encoding.ASCII.GetBytes("EHCP not an alert!")));
        var malformedFile = _consumer.HandleMessage(Payload<IActivitiesByteServerMessagePayload>(Encoding.ASCII.GetBytes("PUT home/log/x HTTP/1.1\r\nContent-Length: 4\r\n\r\nEHCA")));
        _consumer.HandleMessage(Payload<IAlertByteServerMessagePayload>(Encoding.ASCII.GetBytes(Alert(account, "IVR", "VP" + "01" + "1" + "03" + "07" + "2" + "015" + "02" + "003" + "1" + "02" + "05" + "1" + "0000000A"))));

        Assert.Equal((MessageConsumerResponseTypes.Ok, MessageConsumerResponseTypes.Ok), (malformedAlert.ResponseType, malformedFile.ResponseType));
        Assert.Equal("03.07.02", AdlDatabase.Execute("SELECT Value FROM DeviceAttributeTbl WHERE CpId = @panelId AND DeviceNumber = 1", ("@panelId", panelId)));
    }

    public void Dispose()
    {
        _realTimeAlerts.Dispose();
    }

    /// <summary>
    /// A panel with report rules in one group: each rule's device (minimum duration 5), analysis type,
    /// rule type, period, grade, threshold type, units and learned average, mid and high thresholds
    /// (probability 0.9). A rule's report set, rule, period and activity subset share one number.
    /// </summary>
    private static (string Account, int PanelId) PanelWithReportRules(params (int Device, int AnalysisType, string RuleType, string Start, string End, int Grade, int ThresholdType, string Units, double Average, double Mid, double High)[] rules)
    {
        var (account, panelId) = ParserDatabase.AddPanel();
        AdlDatabase.Execute("INSERT INTO CpUsrTbl (iCpId, bBypass, AbnormalActivitySensitivity, ActvtLogicTbl_iSetId) VALUES (@panelId, 0, 5, @panelId)", ("@panelId", panelId));
        for (var sequence = 0; sequence < rules.Length; sequence++)
        {
            var rule = rules[sequence];
            var parameters = new (string, object)[] { ("@panelId", panelId), ("@id", panelId * 100 + sequence), ("@sequence", sequence), ("@device", rule.Device), ("@analysisType", rule.AnalysisType),
                ("@ruleType", rule.RuleType), ("@start", rule.Start), ("@end", rule.End), ("@grade", rule.Grade), ("@thresholdType", rule.ThresholdType), ("@units", rule.Units),
                ("@average", rule.Average), ("@mid", rule.Mid), ("@high", rule.High) };
            AdlDatabase.Execute("INSERT INTO ActvtLogicTbl (iSetId, iDevId, iMinDuration, iAnalysisTypeId, iSubSetId, iReportRulesetId) VALUES (@panelId, @device, 5, @analysisType, @id, 1); " +
                "INSERT INTO RuleTbl (iRuleId, iRuleName) VALUES (@id, @ruleType); INSERT INTO RulePeriodTbl (iRulePeriodId, tPriodStartTime, tPriodEndTime, sPriodLbl) VALUES (@id, @start, @end, 'Period'); " +
                "INSERT INTO ReportRulesTbl (iReportSetId, iRulePeriodId, iRuleId, iActvtSubSetId, iRuleTxt, iRuleGroupId, iGrade, iSequenceId, sRuleTxtLow, sRuleTxtHigh, sRuleTxtNoActvt, " +
                "sRuleTxtVryLow, sRuleTxtVryHigh, sRuleTxtNormal, iRuleThType, Units) VALUES (@id, @id, @id, @id, @ruleType, 1, @grade, @sequence, 'low {0}', 'high {0}', 'none {0}', " +
                "'very low {0}', 'very high {0}', 'usual {0}', @thresholdType, @units); INSERT INTO ActvtLogicThresholdTbl (iCpId, iReportSetId, dProbability, dAverage, ThresholdLow, " +
                "ThresholdMid, ThresholdHigh) VALUES (@panelId, @id, 0.9, @average, 0, @mid, @high)", parameters);
        }

        return (account, panelId);
    }

    /// <summary> The grade of the real-time alert that an ALA alert of the account publishes. </summary>
    private double PublishedLowActivityGrade(string account)
    {
        _consumer.HandleMessage(Payload<IAlertByteServerMessagePayload>(Encoding.ASCII.GetBytes(Alert(account, "ALA", "1" + "28" + "42" + "06" + "1" + "03" + "04" + "01"))));
        var published = Assert.IsAssignableFrom<IAlertRtProcServerMessagePayload>(_realTimeAlerts.Consumer.Next());
        var alert = (IAlertMsg)new BinaryFormatter().Deserialize(new MemoryStream(Convert.FromBase64String(published.SerializedHealthCareEventsMessage)));
        return Assert.IsAssignableFrom<IEHCP_EVENT_LOW_ACTIVITY_ALERT>(alert.SpecificEvent).Grade;
    }

    /// <summary>
    /// An EHCP alert of a panel at UTC offset +120 minutes (078), at 08:30 UTC: the header (length,
    /// device type 12, model 01, protocol 01, counter, ack, account, offset, time, E), then after '#'
    /// the dual communication status and eleven characters, the event family and device type, six
    /// characters, the start flag, the event code and its data, '!' and the checksum.
    /// </summary>
    internal static string Alert(string account, string code, string data, string flag = "A")
    {
        var body = "120101" + "00A" + "1" + account + "078" + "240301083000" + "E" + "#" + "X00000000000" + "I" + "VR" + "000000" + flag + code + data + "!";
        return "EHCP" + (body.Length + 7).ToString("X3") + body + "5A3C";
    }

    /// <summary>
    /// An activity file as a panel uploads it: the upload header, then the tagged file: protocol,
    /// version (device type 12, model 01), account with the file time and counter, channel, panel
    /// version, lost-file flag, the first and last activity times and the 6-byte activity records
    /// with the analyze flags (none when activities is null), and the out-of-home state, its time
    /// and its 7-byte records.
    /// </summary>
    internal static byte[] ActivityFile(string account, string previousFileLost, byte[] activities, byte[] outOfHome)
    {
        var file = new List<byte>();
        file.AddRange(Encoding.ASCII.GetBytes("EHCA001" + "VER00000008" + "12010002" + "SEI00000018" + account + "20240301093000" + "1A" + "TTR00000003001" + "SFV00000009010203001"
            + "LOS00000001" + previousFileLost));
        if (activities != null)
        {
            file.AddRange(Encoding.ASCII.GetBytes("DTF0000000C240301080500" + "DTL0000000C240301085030" + "ACT" + activities.Length.ToString("X8")));
            file.AddRange(activities);
            file.AddRange(Encoding.ASCII.GetBytes("ANL000000011"));
        }
        file.AddRange(Encoding.ASCII.GetBytes("OHS000000010" + "OHD0000000C240301084000" + "OHR" + outOfHome.Length.ToString("X8")));
        file.AddRange(outOfHome);
        var upload = Encoding.ASCII.GetBytes($"PUT home/log/{account}.dat HTTP/1.1\r\nContent-Length: {file.Count}\r\n\r\n");
        return upload.Concat(file).ToArray();
    }

    private static IActivitiesServerMessagePayloadSingleActivity Activity(int order, DateTime time, int deviceType, int panelDevice)
    {
        return new ActivitiesServerMessagePayloadSingleActivity { Order = order, ActivityDate = time, DeviceTypeId = deviceType, PanelDeviceId = panelDevice };
    }

    internal static List<object[]> Rows(string commandText, params (string Name, object Value)[] parameters)
    {
        using var connection = new SqlConnection(Environment.GetEnvironmentVariable("ConnectionString"));
        connection.Open();
        using var command = new SqlCommand(commandText, connection);
        foreach (var (name, value) in parameters)
        {
            command.Parameters.AddWithValue(name, value);
        }

        var rows = new List<object[]>();
        var reader = command.ExecuteReader();
        while (reader.Read())
        {
            rows.Add(Enumerable.Range(0, commandText.Split(" FROM ")[0].Split(',').Length).Select(reader.GetValue).ToArray());
        }

        reader.Close();
        return rows;
    }

    internal static T Payload<T>(byte[] data) where T : IByteServerMessagePayload
    {
        var payload = ProgramContainer.Instance.Resolve<IServerMessagePayloadFactory>().Build<T>();
        payload.Data = data;
        return payload;
    }
}

/// <summary>
/// The database of the parser tests: DatabaseTests' file (its class constructor runs first), with
/// the bulk copies pointed at it too, and a time zone (TimeZoneService reads the zones once, when
/// first used). The program's registrations are made.
/// </summary>
internal static class ParserDatabase
{
    public const int RomeTimeZoneId = 0x1A;
    public const int SydneyTimeZoneId = 0x1B;
    public const int TokyoTimeZoneId = 0x1C;

    static ParserDatabase()
    {
        RuntimeHelpers.RunClassConstructor(typeof(DatabaseTests).TypeHandle);
        Environment.SetEnvironmentVariable("PanelDetectionsConnectionString", Environment.GetEnvironmentVariable("ConnectionString"));
        AdlDatabase.Execute("INSERT INTO TimeZoneTbl (TimeZoneId, OlsonName) VALUES (@rome, 'Europe/Rome'), (@sydney, 'Australia/Sydney'), (@tokyo, 'Asia/Tokyo')",
            ("@rome", RomeTimeZoneId), ("@sydney", SydneyTimeZoneId), ("@tokyo", TokyoTimeZoneId));
        _ = ProgramContainer.Instance;
    }

    public static void Prepare()
    {
    }

    /// <summary> A panel of a new account, with one more column of CpTbl set if given. </summary>
    public static (string Account, int PanelId) AddPanel(string column = "VendorId", object value = null)
    {
        var account = AdlDatabase.NextNumber().ToString("D8");
        var panelId = Convert.ToInt32(AdlDatabase.Execute($"INSERT INTO CpTbl (Account, {column}) VALUES (@account, @value); SELECT SCOPE_IDENTITY()", ("@account", account), ("@value", value)));
        return (account, panelId);
    }
}
