using System.Data.SqlClient;
using System.Runtime.CompilerServices;
using System.Text;
using BL.PanelDetections.ParsingMessageConsumer;
using LORRITOR.Zeus.Core.Model.Enums;
using ServiceBroker.Infrastructure.Enums;
using ServiceBroker.Infrastructure.Interfaces;
using ServiceBroker.Infrastructure.Interfaces.Payloads;
using Unity;
using WeR.Infrastructure.Enums.AdlEventModel;
using WeR.Infrastructure.Infrastructure.Ioc;
using WeR.Infrastructure.Interfaces.AdlEventModel;
using WeR.Infrastructure.Interfaces.Notification;
using Xunit;

namespace Zeus.Tests;

/// <summary>
/// The parser's jobs through ParserMessageConsumer.HandleMessage, with panel messages made here:
/// what each job stores, and what it publishes (seen on a test service of the logic unit).
/// </summary>
[Collection(ServiceBrokerFileCollection.Name)]
public class ParserTests
{
    static ParserTests()
    {
        RuntimeHelpers.RunClassConstructor(typeof(DatabaseTests).TypeHandle);
        Environment.SetEnvironmentVariable("PanelDetectionsConnectionString", Environment.GetEnvironmentVariable("ConnectionString"));
        ProgramContainer.Instance.GetType();
        NotificationRulesStandIn.RegisterWhereMissing();
    }

    private readonly ParserMessageConsumer _consumer = new(null, null, null, null);

    [Fact]
    public void RawDataReportStoresHourlyStepsAndComplianceAndPublishesTheRealTimeAlert()
    {
        var account = AdlDatabase.NextNumber().ToString("D8");
        var panelId = Convert.ToInt32(AdlDatabase.Execute("INSERT INTO CpTbl (Account, EpaComplianceNotificationInHours) VALUES (@account, 8); SELECT SCOPE_IDENTITY()", ("@account", account)));
        var deviceId = Convert.ToInt32(AdlDatabase.Execute("INSERT INTO AdlDeviceTbl (CpId, DeviceId, DeviceFamily) VALUES (@panelId, 1, 1); SELECT SCOPE_IDENTITY()", ("@panelId", panelId)));
        var alert = Alert(account, "078", "240301083000", "VR", "A", "IRD", "001" + "FFF000" + "0320" + "00C8" + "0064");
        using var realTimeAlerts = new BrokerTestService("Parser");

        var response = _consumer.HandleMessage(Payload<IAlertByteServerMessagePayload>(Encoding.ASCII.GetBytes(alert)));

        Assert.Equal(MessageConsumerResponseTypes.Ok, response.ResponseType);
        var published = Assert.IsAssignableFrom<IAlertRtProcServerMessagePayload>(realTimeAlerts.Consumer.Next());
        Assert.Equal((panelId, 1, "EHCPV", alert, new DateTime(2024, 3, 1, 10, 30, 0)), (published.iCpId, published.iDevId, published.iType, published.originalMsg, published.dTime));
        Assert.Equal(25L, AdlDatabase.Execute("SELECT COUNT(*) FROM ResidentHourlyStepTbl WHERE CpId = @panelId", ("@panelId", panelId)));
        Assert.Equal(24L, AdlDatabase.Execute("SELECT COUNT(*) FROM ResidentHourlyEpaComplianceTbl WHERE DeviceId = @deviceId", ("@deviceId", deviceId)));
    }

    [Fact]
    public void ActivityFileStoresItsActivitiesAndOutOfHomePeriod()
    {
        var account = AdlDatabase.NextNumber().ToString("D8");
        var activities = new byte[] { 1, 8, 5, 0, 3, 0x45, 1, 8, 50, 30, 4, 0x06 };
        var outOfHome = new byte[] { 24, 3, 1, 8, 10, 0, 1, 24, 3, 1, 8, 40, 0, 0 };
        var file = ActivityFile(account, "0", activities, outOfHome);

        var response = _consumer.HandleMessage(Payload<IActivitiesByteServerMessagePayload>(file));

        Assert.Equal(MessageConsumerResponseTypes.Ok, response.ResponseType);
        var panelId = Convert.ToInt32(AdlDatabase.Execute("SELECT CpId FROM CpTbl WHERE Account = @account", ("@account", account)));
        Assert.Equal(
            new[] { new object[] { new DateTime(2024, 3, 1, 8, 5, 0), 5, 3 }, new object[] { new DateTime(2024, 3, 1, 8, 50, 30), 6, 4 } },
            Rows("SELECT [DateTime], ActvtDevId, iDevRoomId FROM ActivitiesGate01 WHERE CpId = @panelId ORDER BY [DateTime]", ("@panelId", panelId)));
        Assert.Equal(
            new[] { new object[] { new DateTime(2024, 3, 1, 8, 10, 0), new DateTime(2024, 3, 1, 8, 40, 0), 1800.0, (int)OutOfHomeStatusTypes.Closed } },
            Rows("SELECT StartedUtc, EndedUtc, Duration, StatusId FROM PanelOutOfHomeTbl WHERE CpId = @panelId", ("@panelId", panelId)));
    }

    /// <summary>
    /// An EHCP alert: the header (length, device type 12, model 01, protocol 01, counter, ack, account,
    /// UTC offset in hex minutes, panel time, E), then after '#' the dual communication status and
    /// eleven characters, the event family and device type, six characters, the start flag, the
    /// event code and its data.
    /// </summary>
    private static string Alert(string account, string offsetFromUtc, string time, string deviceType, string flag, string code, string data)
    {
        var body = "120101" + "00A" + "1" + account + offsetFromUtc + time + "E" + "#" + "X00000000000" + "I" + deviceType + "000000" + flag + code + data + "!";
        return "EHCP" + (body.Length + 7).ToString("X3") + body;
    }

    /// <summary>
    /// An activity file as a panel uploads it: the upload header, then the tagged file: protocol,
    /// version (device type 12, model 01), account with the file time and counter, channel, panel
    /// version, lost-file flag, the first and last activity times and the 6-byte activity records,
    /// the analyze flags, and the out-of-home state, its time and its 7-byte records.
    /// </summary>
    private static byte[] ActivityFile(string account, string previousFileLost, byte[] activities, byte[] outOfHome)
    {
        var file = new List<byte>();
        file.AddRange(Encoding.ASCII.GetBytes("EHCA001" + "VER00000008" + "12010002" + "SEI00000018" + account + "20240301093000" + "1A" + "TTR00000003001" + "SFV00000009010203001"
            + "LOS00000001" + previousFileLost + "DTF0000000C240301080500" + "DTL0000000C240301085030" + "ACT" + activities.Length.ToString("X8")));
        file.AddRange(activities);
        file.AddRange(Encoding.ASCII.GetBytes("ANL000000011" + "OHS000000010" + "OHD0000000C240301084000" + "OHR" + outOfHome.Length.ToString("X8")));
        file.AddRange(outOfHome);
        var upload = Encoding.ASCII.GetBytes($"PUT home/log/{account}.dat HTTP/1.1\r\nContent-Length: {file.Count}\r\n\r\n");
        return upload.Concat(file).ToArray();
    }

    private static List<object[]> Rows(string commandText, params (string Name, object Value)[] parameters)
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

    private static T Payload<T>(byte[] data) where T : IByteServerMessagePayload
    {
        var payload = ProgramContainer.Instance.Resolve<IServerMessagePayloadFactory>().Build<T>();
        payload.Data = data;
        return payload;
    }

    /// <summary>
    /// The notification rules (INotificationEventHandler and the postponing settings) are not in the
    /// build yet, but the parser resolves them when it is made; while the program registers none,
    /// these stand in, and they refuse the tamper events whose rules they are.
    /// </summary>
    private sealed class NotificationRulesStandIn : INotificationEventHandler, INotificationEventParameters, INotificationEventSendValidator
    {
        public static void RegisterWhereMissing()
        {
            var container = IocManager.Instance;
            try
            {
                container.Resolve<INotificationEventHandler>();
            }
            catch (ResolutionFailedException)
            {
                container.RegisterInstance<INotificationEventHandler>(new NotificationRulesStandIn());
                container.RegisterInstance<INotificationEventParameters>(new NotificationRulesStandIn());
                container.RegisterInstance<INotificationEventSendValidator>(new NotificationRulesStandIn());
            }
        }

        public int DefaultInterval => throw new NotSupportedException();

        public AdlNotificationEventCheckResult IsNeedToSendNotificationFor(string panelAccount, int deviceNumber, EHCP_EVENT eventCode, long sequence) => throw new NotSupportedException();

        public void SetNotificationSent(IAlertMsg alertMsg, EHCP_EVENT eventCode) => throw new NotSupportedException();

        public void SetAlertSent(IAlertMsg alertMsg, EHCP_EVENT eventCode) => throw new NotSupportedException();

        public bool IsEventHandled(EHCP_EVENT eventCode) => throw new NotSupportedException();

        public long GetSequence(IEHCP_EVENT_MESSAGE eventMessage, EHCP_EVENT eventCode) => throw new NotSupportedException();
    }
}
