/*
 * Tests the alert model of the panel detections layer: parsing raw panel messages into typed
 * events, working out event attributes, binary serialization of alerts, and the communication
 * channel fault handler closing stored alerts. Parsing tests go through the event message parser
 * factory from the program container. Input feeds that factory and fixes the device type and the
 * panel time. The database test writes a panel, alerts and attributes with plain SQL through
 * Insert and Open, runs the handler and reads the outcome back with ReadClose. All database access
 * uses the ConnectionString environment setting, which the static constructor makes sure is set
 * first.
 */
using System.Data.SqlClient;
using System.Runtime.CompilerServices;
using BL.PanelDetections.Alert;
using LORRITOR.Zeus.Core.Model.Ioc;
using WeR.Infrastructure.Entites.TimeZone;
using WeR.Infrastructure.Enums;
using WeR.Infrastructure.Enums.Adl;
using WeR.Infrastructure.Enums.AdlEventModel;
using WeR.Infrastructure.Interfaces.AdlEventModel;
using WeR.Infrastructure.Interfaces.AdlEventModel.Extentions;
using WeR.Infrastructure.Interfaces.Parsing;
using WeR.Infrastructure.Interfaces.TimeZone;
using Xunit;

namespace Zeus.Tests;

public class AlertModelTests
{
    /// <summary>
    /// Fixed panel clock shared by Input, PanelClock and the expected times, so derived times such
    /// as the link failure time and the closing time are known in advance.
    /// </summary>
    private static readonly DateTime PanelTime = new(2024, 3, 1, 10, 30, 0);

    // The data-access classes read the ConnectionString setting on each call; DatabaseTests sets it
    // once for the process, so it is set before any test here uses the database.
    static AlertModelTests()
    {
        // RunClassConstructor runs the DatabaseTests static constructor at most once per process,
        // so calling it here does nothing more when those tests already ran.
        RuntimeHelpers.RunClassConstructor(typeof(DatabaseTests).TypeHandle);
    }

    /// <summary>
    /// Resolved from the process-wide container each time xUnit creates an instance of the class
    /// for a test.
    /// </summary>
    private readonly IEventMessageParserFactory _parserFactory = ProgramContainer.Instance.Resolve<IEventMessageParserFactory>();

    [Fact]
    public void ControlPanelStatusParsesEveryField()
    {
        // Log type, module, version, IMEI, ICCID, MCC, MNC, network, RSSI, BER, test sequence,
        // PSTN, Ethernet, IP address and blacklisted network, after the flag and the IC0 code.
        var log = new CpStatusLog("AIC0" + "2" + "0A" + "01234" + "356938035643809" + "00089440000000001234" + "425" + "001" + "2" + "15" + "99" + "FFFFFFFE" + "N" + "1" + "C0A80001" + "42501F" + "!A1B2");

        Assert.Equal(EventLogType.TEST, log.LogType);
        // The hex fields are read as numbers: 0A gives module model 10, FFFFFFFE gives test
        // sequence 4294967294 and C0A80001 gives IP address 3232235521. The version and ICCID come
        // back without their leading zeros.
        Assert.Equal((10, "1234", "356938035643809", "89440000000001234"), (log.GSMModuleModel, log.ModuleVersion, log.IMEI, log.SIMICCId));
        Assert.Equal((425, 1, 65, 99), (log.MCC, log.MNC, log.RadioSignalStrengthIndicator, log.BER));
        Assert.Equal(4294967294u, log.TestSequenceId);
        Assert.Equal(PSTNStatus.Unknown, log.PstnStatus);
        Assert.Equal(3232235521u, log.IpAddress);
        Assert.Equal("42501F", log.BlacklistedCellularNetwork);
    }

    [Fact]
    public void FactoryParsesV3DevicesStatusWithHexLevels()
    {
        // Log type 0, two 13-character device records with an empty slot between them; FF is "no
        // value" and the levels are hex.
        var message = _parserFactory.Parse(Input("IT3", "A", "0" + "105011F64FF16" + "0000000000000" + "110141E50FF1A"));

        // The level fields are hex: in the first record 1F gives RF level 31, 64 gives battery
        // level 100, FF gives no value for the level without load and 16 gives temperature 22. The
        // slot between the records yields no device, so only two come back.
        var devices = Assert.IsType<EHCP_DEVICES_STATUS_INFO_IT3>(message.SpecificEvent).DeviceStatusList;
        Assert.Equal(EHCP_EVENT.EHCP_DEVICES_INFO_IT3, message.SpecificEvent.ehcpEvent);
        Assert.Equal(DEVICE_TYPE.Cell, message.DeviceType);
        Assert.Collection(devices,
            first => Assert.Equal((5, false, BatteryStatus.Low, 31, 100, (int?)null, 22), (first.DeviceId, first.IsTampered, first.IsBatteryLow, first.RFLevel, first.BatteryLevel, first.BatteryLevelWithoutLoad, first.DeviceTemperature)),
            second => Assert.Equal((10, true, ExternalPowerStatusTypes.Connected, 30, 80, (int?)null, 26), (second.DeviceId, second.IsTampered, second.ExternalPowerStatus, second.RFLevel, second.BatteryLevel, second.BatteryLevelWithoutLoad, second.DeviceTemperature)));
    }

    [Theory]
    [InlineData("TCF", "A", typeof(EHCP_EVENT_COMMUNICATION_CHANNEL_FAULT))]
    [InlineData("TCF", "D", typeof(EHCP_EVENT_COMMUNICATION_CHANNEL_FAULT_RESTORE))]
    [InlineData("TLB", "A", null)]
    public void FactoryPicksClassByCodeAndFlagAndLeavesOtherCodesToTheLegacyPath(string code, string flag, Type expected)
    {
        // Every case feeds the same event data, so only the code and the A or D flag choose the
        // event class.
        var message = _parserFactory.Parse(Input(code, flag, "020300090"));

        // A null expected value matches only when Parse itself returns null, as it must for TLB; a
        // message with a null SpecificEvent would throw here instead.
        Assert.Equal(expected, message?.SpecificEvent.GetType());
    }

    [Fact]
    public void LowBatteryAttributesComeFromItsFieldsThenTheExtraOnes()
    {
        IEHCP_EVENT_MESSAGE specificEvent = new EHCP_EVENT_LOW_BATTERY
        {
            deviceNumber = 5,
            DeviceIdentifier = "D-5",
            DeviceLabel = "Kitchen",
            batteryLevelPercentage = 12,
            AdditionalAttributes = new List<KeyValuePair<AlertAttributeTypeEnum, string>> { new(AlertAttributeTypeEnum.PanelId, "77") }
        };

        // The parser adds the attributes of any event it sees as an attribute keeper.
        var attributes = Assert.IsAssignableFrom<IEHCP_Event_AttributeKeeper>(specificEvent).CalculateAttributes();

        // The expected order is the event's own fields, each as text, followed by the
        // AdditionalAttributes entries, here PanelId 77.
        Assert.Equal(
            new[] { (AlertAttributeTypeEnum.DeviceNumber, "5"), (AlertAttributeTypeEnum.DeviceIdentifier, "D-5"), (AlertAttributeTypeEnum.DeviceLabel, "Kitchen"), (AlertAttributeTypeEnum.BatteryLevelPercentage, "12"), (AlertAttributeTypeEnum.PanelId, "77") },
            attributes.Select(o => (o.Key, o.Value)));
    }

    [Fact]
    public void SerializedAlertComesBackWithItsEventAndAttributes()
    {
        // The cast holds because the factory returns an AlertMsg for TCF with flag A; the account
        // and attributes are set so the round trip can show that they survive.
        var message = (AlertMsg)_parserFactory.Parse(Input("TCF", "A", "020300090"));
        message.panelAccount = "00500002";
        message.AlertAttributes.AddRange(((IEHCP_Event_AttributeKeeper)message.SpecificEvent).CalculateAttributes());

        // Serialize gives Base64 text of a BinaryFormatter stream, so decoding it and
        // deserializing with BinaryFormatter must rebuild the alert.
        var bytes = Convert.FromBase64String(message.Serialize());
#pragma warning disable SYSLIB0011
        var back = (AlertMsg)new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Deserialize(new MemoryStream(bytes));
#pragma warning restore SYSLIB0011

        var fault = Assert.IsType<EHCP_EVENT_COMMUNICATION_CHANNEL_FAULT>(back.SpecificEvent);
        // The link failure time is the panel time minus the time since failure: 10:30 minus 90
        // minutes is 09:00.
        Assert.Equal(("00500002", PanelCommunicationModuleTypes.GSM, 90, PanelTime.AddMinutes(-90)), (back.panelAccount, fault.Channel, fault.TimeSinceFailure, fault.LinkFailureTime));
        // The fault event's attributes come down to a single Channel attribute, stored as the text
        // 1.
        Assert.Equal((AlertAttributeTypeEnum.Channel, "1"), (back.AlertAttributes.Single().Key, back.AlertAttributes.Single().Value));
    }

    [Fact]
    public void ChannelFaultClosesOnlyTheSystemStatusEventsOfItsModule()
    {
        // All three alerts belong to the same panel. One matches the fault in both event and
        // module, one differs only in module, and one differs only in event code, so each
        // condition of the close rule is checked on its own.
        var cpId = Insert("INSERT INTO CpTbl (Account) VALUES ('00500001')");
        var sameModule = InsertOpenAlert(cpId, EHCP_EVENT.EHCP_EVENT_SYSTEM_STATUS, PanelCommunicationModuleTypes.GSM);
        var otherModule = InsertOpenAlert(cpId, EHCP_EVENT.EHCP_EVENT_SYSTEM_STATUS, PanelCommunicationModuleTypes.WIFI);
        var otherEvent = InsertOpenAlert(cpId, EHCP_EVENT.FAULTY_COMMUNICATION, PanelCommunicationModuleTypes.GSM);
        var message = _parserFactory.Parse(Input("TCF", "A", "020300090"));
        // Matches the account of the panel inserted above.
        message.panelAccount = "00500001";
        message.AlertAttributes.AddRange(((IEHCP_Event_AttributeKeeper)message.SpecificEvent).CalculateAttributes());
        // PanelClock is registered in a child container rather than in ProgramContainer.Instance,
        // which the other tests resolve from.
        var container = ProgramContainer.Instance.CreateChildIocManager();
        container.RegisterInstance<ITimeZoneEventHandler>(new PanelClock());
        // The handler is a named registration, looked up by its class name.
        var handler = container.Resolve<IAlertStateHandler>(nameof(CommunicationChannelFaultAlertStateHandler));

        Assert.True(handler.ShouldRun(message));
        Assert.Equal(EventState.Saved, handler.HandleEventState(message, default).EventState);
        // Only the alert with the same event and module is closed. It gets the automated
        // conclusion and the panel's own clock time of 10:30, not the UTC time an hour earlier.
        Assert.Equal((true, (int?)CloseEventHandlingConclusionTypeEnum.SetAutomated, (DateTime?)PanelTime), ReadClose(sameModule));
        Assert.False(ReadClose(otherModule).IsClosed);
        Assert.False(ReadClose(otherEvent).IsClosed);
    }

    private static EventMessageParserInputDto Input(string code, string flag, string eventData)
    {
        // The test for v3 device status expects DeviceTypeString CE to come back as
        // DEVICE_TYPE.Cell.
        return new EventMessageParserInputDto { EventType = code, EventTypeAdditionalData = flag, DeviceTypeString = "CE", EventData = eventData, TimeInfoData = new TimeInfo { PanelTime = PanelTime } };
    }

    private static int InsertOpenAlert(int cpId, EHCP_EVENT eventCode, PanelCommunicationModuleTypes module)
    {
        // A new Guid as the raw id keeps each inserted alert distinct in the shared database.
        var alertId = Insert("INSERT INTO AlertTbl (AlertRawId, CpId, EventCode) VALUES (@rawId, @cpId, @eventCode)", ("@rawId", Guid.NewGuid().ToString()), ("@cpId", cpId), ("@eventCode", (int)eventCode));
        // The module is stored as an attribute row, with its enum number written as text.
        Insert("INSERT INTO AlertAttributeTbl (AlertId, AttributeType, Value) VALUES (@alertId, @type, @value)", ("@alertId", alertId), ("@type", (int)AlertAttributeTypeEnum.PanelCommunicationModuleType), ("@value", ((int)module).ToString()));
        return alertId;
    }

    private static int Insert(string sql, params (string Name, object Value)[] parameters)
    {
        using var connection = Open();
        // SCOPE_IDENTITY returns the identity of the row just inserted, so the caller gets the new
        // id. Each call opens and disposes its own connection.
        var command = new SqlCommand(sql + "; SELECT SCOPE_IDENTITY()", connection);
        foreach (var (name, value) in parameters)
        {
            command.Parameters.AddWithValue(name, value);
        }

        return Convert.ToInt32(command.ExecuteScalar());
    }

    private static (bool IsClosed, int? HandlingConclusion, DateTime? ClosedTime) ReadClose(int alertId)
    {
        using var connection = Open();
        var command = new SqlCommand("SELECT IsClosed, HandlingConclusion, ClosedTime FROM AlertTbl WHERE AlertId = @alertId", connection);
        command.Parameters.AddWithValue("@alertId", alertId);
        // Assumes that the row exists: when there is none, Read returns false and the GetBoolean
        // call below throws.
        var reader = command.ExecuteReader();
        reader.Read();
        // HandlingConclusion and ClosedTime may be NULL, so each is checked with IsDBNull before
        // its typed read, which would throw on NULL.
        var close = (reader.GetBoolean(0), reader.IsDBNull(1) ? (int?)null : reader.GetInt32(1), reader.IsDBNull(2) ? (DateTime?)null : reader.GetDateTime(2));
        reader.Close();
        return close;
    }

    private static SqlConnection Open()
    {
        // The caller owns the opened connection and must dispose it.
        var connection = new SqlConnection(Environment.GetEnvironmentVariable("ConnectionString"));
        connection.Open();
        return connection;
    }

    /// <summary> The panel's clock, as the time zone handler gives it. </summary>
    private class PanelClock : ITimeZoneEventHandler
    {
        /// <summary>
        /// Only this overload answers. Whatever the panel id, its UTC time is one hour behind the
        /// panel time. The other members throw, so any other use by the handler fails the test.
        /// </summary>
        public TimeInfo HandleEventTimeZone(int panelId) => new() { PanelTime = PanelTime, PanelUtcTime = PanelTime.AddHours(-1) };

        public TimeInfo HandleEventTimeZone(int? offsetFromUtc, DateTime time) => throw new NotSupportedException();

        public int? GetDateTimeOffset(string hexVal) => throw new NotSupportedException();

        public WeR.Infrastructure.Entites.PanelTimeZoneData GetPanelTimeZoneService(int panelId) => throw new NotSupportedException();
    }
}
