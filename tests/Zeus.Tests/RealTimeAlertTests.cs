/*
 * Each test adds its own panel with ParserDatabase, seeds open rows in AlertTbl with OpenAlert
 * where needed, and then drives the real-time alert consumer that the program container registers
 * under AlertRtProcMessageConsumer.RegistrationName. Alerts reach that consumer in one of two
 * ways: built directly by the Alert and RealTimeAlert helpers, or as raw alert text run through a
 * ParserMessageConsumer whose published output is caught by a BrokerTestService. Results are
 * checked by querying AlertTbl, AlertAttributeTbl, AlertRtProcTbl and CpTbl, and by reading the
 * payloads that reach the EventUploader or ClientUpdates services. The class belongs to the
 * service broker settings collection, so its tests run one at a time.
 */
using System.Diagnostics;
using System.Text;
using BL.PanelDetections.Alert;
using BL.PanelDetections.ParsingMessageConsumer;
using BL.Settings.Adl.Alerts;
using ServiceBroker.Infrastructure.Cache;
using ServiceBroker.Infrastructure.Configuration;
using ServiceBroker.Infrastructure.Enums;
using ServiceBroker.Infrastructure.Interfaces;
using ServiceBroker.Infrastructure.Interfaces.Consumer;
using ServiceBroker.Infrastructure.Interfaces.Payloads;
using ServiceBroker.Infrastructure.Interfaces.Payloads.ClientUpdates;
using Stubs.Affiliated;
using WeR.Infrastructure.Entites.Account;
using WeR.Infrastructure.Enums;
using WeR.Infrastructure.Enums.Adl;
using WeR.Infrastructure.Enums.AdlEventModel;
using WeR.Infrastructure.Interfaces.AdlEventModel;
using WeR.Infrastructure.Interfaces.AdlEventModel.Extentions;
using WeR.Infrastructure.Interfaces.ExternalParty.Communication.Affiliated;
using Xunit;

namespace Zeus.Tests;

/// <summary>
/// The real-time alerts that the parser publishes, as the program's consumer handles them (stored,
/// events closed or opened by the state handlers, the stored alert updated, handed to the event
/// uploader); the client updates of the parser's notify extensions; and an account's deletion.
/// </summary>
[Collection(ServiceBrokerFileCollection.Name)]
public sealed class RealTimeAlertTests : IDisposable
{
    /// <summary>
    /// A static constructor runs once, before the first instance is created, so the database is
    /// prepared before any field initializer below resolves from the container.
    /// </summary>
    static RealTimeAlertTests()
    {
        ParserDatabase.Prepare();
    }

    /// <summary>
    /// xUnit creates a new instance for each test, so each test resolves its own consumer from the
    /// shared container.
    /// </summary>
    private readonly IServiceBrokerMessageConsumer _consumer = ProgramContainer.Instance.Resolve<IServiceBrokerMessageConsumer>(AlertRtProcMessageConsumer.RegistrationName);
    /// <summary>
    /// Catches whatever the consumer hands to the event uploader; Consumer.Next returns the next
    /// payload, and Dispose releases the service after each test.
    /// </summary>
    private readonly BrokerTestService _eventUploader = new("EventUploader");

    [Fact]
    public void AlertPublishedByTheParserIsStoredAndReachesTheEventUploader()
    {
        // The account comes back as text; the assertion below parses it with int.Parse to compare
        // it with the uploaded AccountId.
        var (account, panelId) = ParserDatabase.AddPanel();
        // ParserTests.Alert wraps the account, code and data into the raw text the parser reads.
        // The same text is later used to find the stored row through AlertRtProcTbl.originalMsg.
        var alert = ParserTests.Alert(account, "IVR", "VP" + "01" + "1" + "03" + "07" + "2" + "015" + "02" + "003" + "1" + "02" + "05" + "1" + "0000000A");
        // Real-time alerts that other tests' parsing left in the queue would be handled first.
        Process.Start("rabbitmqctl", "-q purge_queue zeus.parser.alerts")!.WaitForExit();
        // The subscriber configured for logic unit "Parser", together with the consumer the cache
        // holds for it, is kept so that the finally block can dispose it and remove it from the
        // cache.
        var subscriber = ServiceBrokerConfigurationLoader.GetServiceBrokerConfigurationCollection().GetByItemBy("Parser", ServiceBrokerConfigurationBrokerTypeEnum.Subscriber);
        var programConsumer = ServiceBrokerCache.Instance.Get<IPaganiniConsumer>(subscriber);
        try
        {
            // The parser is given the raw bytes. It publishes the real-time alert, which the
            // Parser subscriber fetched above picks up and passes on, and that payload is what the
            // event uploader service receives next.
            new ParserMessageConsumer(null, null, null, null).HandleMessage(ParserTests.Payload<IAlertByteServerMessagePayload>(Encoding.ASCII.GetBytes(alert)));

            // IsAssignableFrom fails the test if nothing arrives or if the payload is of another
            // kind.
            var uploaded = Assert.IsAssignableFrom<IEupHealthCareServerMessagePayload>(_eventUploader.Consumer.Next());
            Assert.Equal((panelId, int.Parse(account)), (uploaded.PanelId, uploaded.AccountId));
            // The stored row carries both a local time and a panel UTC time, two hours apart. Both
            // come from the alert text, not from the clock.
            Assert.Equal(
                new[] { new object[] { panelId, 1, "EHCPV", new DateTime(2024, 3, 1, 10, 30, 0), new DateTime(2024, 3, 1, 8, 30, 0) } },
                ParserTests.Rows("SELECT iCpId, iDevId, iType, dTime, panelUtcTime FROM AlertRtProcTbl WHERE originalMsg = @alert", ("@alert", alert)));
        }
        finally
        {
            // This runs in finally, so a failing assertion still disposes the consumer and drops
            // it from the cache.
            programConsumer.Dispose();
            ServiceBrokerCache.Instance.Remove("Parser", ServiceBrokerConfigurationBrokerTypeEnum.Subscriber);
        }
    }

    /// <summary>
    /// Three open alerts each differ from the incoming event in at most one respect: named matches
    /// both its alert type and its panel, otherType has the next AlertTypeId value, and otherPanel
    /// belongs to a second panel. Only named is expected to close.
    /// </summary>
    [Fact]
    public void EventClosesTheOpenAlertsOfItsPanelThatItsStateHandlerNames()
    {
        const int value = (int)E_AlertType.EHS_PAIRED_DEVICE_COMMUNICATION_OK;
        var (account, panelId) = ParserDatabase.AddPanel();
        var named = OpenAlert(panelId, "AlertTypeId", value);
        var otherType = OpenAlert(panelId, "AlertTypeId", value + 1);
        var otherPanel = OpenAlert(ParserDatabase.AddPanel().PanelId, "AlertTypeId", value);

        // Status 0 has no effect here, because Alert sets only ehcpEvent for
        // PAIRED_DEVICE_COMMUNICATION_OK.
        Assert.Equal(MessageConsumerResponseTypes.Ok, _consumer.HandleMessage(RealTimeAlert(Alert(account, EHCP_EVENT.PAIRED_DEVICE_COMMUNICATION_OK, 0))).ResponseType);

        Assert.Equal((true, false, false), (IsClosed(named), IsClosed(otherType), IsClosed(otherPanel)));
        // After the closing, the alert is still handed on to the event uploader.
        Assert.NotNull(_eventUploader.Consumer.Next());
    }

    /// <summary>
    /// Each event is opened with status 1, cast to that event's own status enum, and closed by a
    /// second alert with status 0 for the same panel and code.
    /// </summary>
    [Theory]
    [InlineData(EHCP_EVENT.PAIRED_DEVICE_BATTERY_STATUS)]
    [InlineData(EHCP_EVENT.MOBILE_BLE_STATUS_RESULT)]
    [InlineData(EHCP_EVENT.MOBILE_APPLICATION_LOCATION_SERVICES)]
    public void ProblemStatusOpensAnEventWithItsAttributesThatItsRestoreCloses(EHCP_EVENT eventCode)
    {
        var (account, panelId) = ParserDatabase.AddPanel();
        var alert = Alert(account, eventCode, 1);
        // The attribute is added before handling, so it is stored with the opened event in
        // AlertAttributeTbl.
        alert.AlertAttributes.Add(new NotificationParameter { Key = AlertAttributeTypeEnum.Latitude, Value = "32.1" });

        _consumer.HandleMessage(RealTimeAlert(alert));

        // The opened event is found by the alert's Guid as text, its panel, its event code and
        // IsClosed = 0.
        var alertId = Convert.ToInt32(AdlDatabase.Execute("SELECT AlertId FROM AlertTbl WHERE AlertRawId = @rawId AND CpId = @panelId AND EventCode = @eventCode AND IsClosed = 0",
            ("@rawId", alert.AlertRawId.ToString()), ("@panelId", panelId), ("@eventCode", (int)eventCode)));
        Assert.Equal("32.1", AdlDatabase.Execute("SELECT Value FROM AlertAttributeTbl WHERE AlertId = @alertId AND AttributeType = @type", ("@alertId", alertId), ("@type", (int)AlertAttributeTypeEnum.Latitude)));

        // This second AlertMsg gets a new AlertRawId. Closing the first event therefore depends on
        // the panel and event code, not on the raw id.
        _consumer.HandleMessage(RealTimeAlert(Alert(account, eventCode, 0)));

        Assert.True(IsClosed(alertId));
    }

    /// <summary> Destination 1 (PSTN) is known; 9 is no destination, and its alert is only logged. </summary>
    [Theory]
    [InlineData("1", true)]
    [InlineData("9", false)]
    public void DestinationUnreachableAlertIsStoredAndClosesTheNoRoutingEventsOfItsPanel(string destination, bool known)
    {
        // One NO_ROUTING event is opened on this panel and one on a second panel, matched by
        // EventCode instead of AlertTypeId.
        var (account, panelId) = ParserDatabase.AddPanel();
        var noRouting = OpenAlert(panelId, "EventCode", (int)EHCP_EVENT.EHCP_EVENT_NO_ROUTING);
        var otherPanel = OpenAlert(ParserDatabase.AddPanel().PanelId, "EventCode", (int)EHCP_EVENT.EHCP_EVENT_NO_ROUTING);
        var alert = ParserTests.Alert(account, "TDU", destination);
        // This service catches what the parser publishes on "Parser", so the test itself passes
        // the published alert to _consumer.
        using var realTimeAlerts = new BrokerTestService("Parser");

        new ParserMessageConsumer(null, null, null, null).HandleMessage(ParserTests.Payload<IAlertByteServerMessagePayload>(Encoding.ASCII.GetBytes(alert)));
        // For the unknown destination nothing should be published, so a 1-second wait is enough. A
        // null result skips the handling below.
        var published = realTimeAlerts.Consumer.Next(TimeSpan.FromSeconds(known ? 10 : 1));
        if (published != null)
        {
            Assert.Equal(MessageConsumerResponseTypes.Ok, _consumer.HandleMessage(published).ResponseType);
        }

        // Destination 1 leaves one row in AlertRtProcTbl; destination 9 leaves none.
        Assert.Equal(known ? 1 : 0, ParserTests.Rows("SELECT iCpId FROM AlertRtProcTbl WHERE originalMsg = @alert", ("@alert", alert)).Count);
        // The other panel's NO_ROUTING event stays open in both cases.
        Assert.Equal((known, false), (IsClosed(noRouting), IsClosed(otherPanel)));
    }

    [Theory]
    [InlineData(5, "32.2")]
    [InlineData(-5, "32.1")]
    public void RepeatedAlertTakesTheLocationOnlyWhenItWasIssuedLater(int minutesLater, string latitude)
    {
        // The same AlertMsg object is sent twice, so both messages share one AlertRawId.
        var (account, _) = ParserDatabase.AddPanel();
        var alert = Alert(account, EHCP_EVENT.MOBILE_BLE_STATUS_RESULT, 1);
        alert.AlertAttributes.Add(new NotificationParameter { Key = AlertAttributeTypeEnum.LocationIssuedAt, Value = "2024-03-01T10:30:00" });
        alert.AlertAttributes.Add(new NotificationParameter { Key = AlertAttributeTypeEnum.Latitude, Value = "32.1" });
        // The first message stores latitude 32.1 with a LocationIssuedAt of 10:30.
        _consumer.HandleMessage(RealTimeAlert(alert));
        // Clearing the list means the second message carries only the new issue time and latitude.
        alert.AlertAttributes.Clear();
        // With +5 the time is 10:35, which is later, so 32.2 is taken. With -5 it is 10:25, which
        // is earlier, so 32.1 stays. "s" gives the same sortable shape as the first value.
        alert.AlertAttributes.Add(new NotificationParameter { Key = AlertAttributeTypeEnum.LocationIssuedAt, Value = new DateTime(2024, 3, 1, 10, 30, 0).AddMinutes(minutesLater).ToString("s") });
        alert.AlertAttributes.Add(new NotificationParameter { Key = AlertAttributeTypeEnum.Latitude, Value = "32.2" });

        _consumer.HandleMessage(RealTimeAlert(alert));

        // Exactly one latitude row is expected for the raw id, so the repeated alert must not add
        // a second attribute.
        Assert.Equal(
            new[] { new object[] { latitude } },
            ParserTests.Rows("SELECT Value FROM AlertAttributeTbl INNER JOIN AlertTbl ON AlertTbl.AlertId = AlertAttributeTbl.AlertId WHERE AlertRawId = @rawId AND AttributeType = @type",
                ("@rawId", alert.AlertRawId.ToString()), ("@type", (int)AlertAttributeTypeEnum.Latitude)));
    }

    /// <summary>
    /// Panel test mode started (trigger 2, 30 minutes) and ended; a device's detection test (walk
    /// device 5, RF level 1F, tampered, battery low, test 42); the panel's status in a GSM reception
    /// test (log type 2, RSSI 15, which is 65%, test 42).
    /// </summary>
    [Theory]
    [InlineData("IT1", "2" + "1E", "A", typeof(IPanelTestModeStartStatusClientUpdatePayload), AdlExpressInstallStatusEnum.Configured)]
    [InlineData("IT1", "2" + "1E", "R", typeof(IPanelTestModeEndStatusClientUpdatePayload), AdlExpressInstallStatusEnum.Uninstalled)]
    [InlineData("IT2", "01" + "005" + "1F" + "1" + "1" + "0000002A", "A", typeof(IDeviceDetectionTestResultClientUpdatePayload), AdlExpressInstallStatusEnum.DownloadingProfile)]
    [InlineData("IC0", "2" + "0A" + "01234" + "356938035643809" + "00089440000000001234" + "425" + "001" + "2" + "15" + "99" + "0000002A" + "N" + "1" + "C0A80001" + "42501F", "A",
        typeof(IGsmReceptionTestClientUpdatePayload), AdlExpressInstallStatusEnum.DownloadingProfile)]
    public void TestResultPublishesItsClientUpdateAndTestModeSetsTheInstallState(string code, string data, string flag, Type payloadType, AdlExpressInstallStatusEnum installState)
    {
        // Every panel starts in DownloadingProfile. The start of test mode should move it to
        // Configured and its end to Uninstalled, while the device and GSM test results leave it
        // unchanged.
        var (account, panelId) = ParserDatabase.AddPanel("InstallState", (int)AdlExpressInstallStatusEnum.DownloadingProfile);
        using var clientUpdates = new BrokerTestService("ClientUpdates");
        using var realTimeAlerts = new BrokerTestService("Parser");

        // This overload of ParserTests.Alert also takes the flag, "A" or "R", which tells test
        // mode start from test mode end for the same IT1 data.
        new ParserMessageConsumer(null, null, null, null).HandleMessage(ParserTests.Payload<IAlertByteServerMessagePayload>(Encoding.ASCII.GetBytes(ParserTests.Alert(account, code, data, flag))));

        // The payload must first be a client update at all, and then of the type the case names.
        var published = Assert.IsAssignableFrom<IClientUpdatesPayloadBase>(clientUpdates.Consumer.Next());
        Assert.IsAssignableFrom(payloadType, published);
        Assert.Equal(panelId, published.PanelId);
        // The end-of-test-mode payload has no case here, so for it only the type and the PanelId
        // are checked.
        switch (published)
        {
            case IPanelTestModeStartStatusClientUpdatePayload start:
                Assert.Equal((2, 30), (start.StartTrigger, start.TimeLimit));
                break;
            case IDeviceDetectionTestResultClientUpdatePayload device:
                // TestSequenceId is compared as an unsigned 42, and RfLevel as the hexadecimal
                // value 0x1F.
                Assert.Equal((42u, 5, 0x1F, true), (device.TestSequenceId, device.DeviceId, device.RfLevel, device.IsTampered));
                break;
            case IGsmReceptionTestClientUpdatePayload gsm:
                Assert.Equal((42u, 65), (gsm.TestSequenceId, gsm.RssiLevel));
                break;
        }

        // The install state is read back from CpTbl after the parser has run.
        Assert.Equal((int)installState, Convert.ToInt32(AdlDatabase.Execute("SELECT InstallState FROM CpTbl WHERE CpId = @panelId", ("@panelId", panelId))));
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void DeletedAffiliatedAccountLeavesTheAffiliatedServiceAndIsFreedInThePool(bool affiliated)
    {
        // A fresh vendor number keeps this test's service package and account pool rows apart from
        // other tests.
        var vendorId = AdlDatabase.NextNumber();
        var (account, panelId) = ParserDatabase.AddPanel("VendorId", vendorId);
        // The panel is put on the 'Mobile' package, whose IsAffiliated flag comes from the
        // parameter, and gets a phone number and an account marked as taken (IsFree 0) in the
        // pool.
        AdlDatabase.Execute("UPDATE CpTbl SET ServicePackageCode = 'Mobile' WHERE CpId = @panelId", ("@panelId", panelId));
        AdlDatabase.Execute("INSERT INTO ServicePackageTbl (VendorId, PackageCode, IsAffiliated) VALUES (@vendorId, 'Mobile', @affiliated)", ("@vendorId", vendorId), ("@affiliated", affiliated));
        AdlDatabase.Execute("INSERT INTO MobilePhoneTbl (CpId, PhoneNumberInLocalFormat) VALUES (@panelId, '0541234567')", ("@panelId", panelId));
        AdlDatabase.Execute("INSERT INTO AvailableAccountsTbl (VendorId, Account, IsFree) VALUES (@vendorId, @account, 0)", ("@vendorId", vendorId), ("@account", account));

        // Every registered IDeleteAccountUpdater runs, in the order ResolveAll returns them.
        foreach (var updater in ProgramContainer.Instance.ResolveAll<IDeleteAccountUpdater>())
        {
            updater.Update(account);
        }

        // ProgramContainer hands out one container per process, so the handler's Requests can hold
        // other tests' entries. Filtering by account keeps only this test's entries.
        var requests = ((AffiliatedHandler)ProgramContainer.Instance.Resolve<IAffiliatedHandler>()).Requests.Where(o => o.Contains(account));
        // An affiliated account gets its phone number update before its removal, and a
        // non-affiliated account gets no request at all.
        Assert.Equal(affiliated ? new[] { $"UpdateMobilePhoneNumber {account}  0541234567", $"RemoveAccount {account}" } : Array.Empty<string>(), requests);
        // The pool entry becomes free only for an affiliated account.
        Assert.Equal(affiliated, AdlDatabase.Execute("SELECT IsFree FROM AvailableAccountsTbl WHERE Account = @account", ("@account", account)));
    }

    public void Dispose()
    {
        // xUnit calls Dispose after each test, which releases that test's event uploader service.
        _eventUploader.Dispose();
    }

    /// <summary>
    /// The event object is chosen by code. Any code other than the first three falls to the
    /// location services event, and status is cast to that event's enum. Each call gets a new
    /// AlertRawId and the current UTC time.
    /// </summary>
    private static AlertMsg Alert(string account, EHCP_EVENT eventCode, int status)
    {
        IEHCP_EVENT_MESSAGE specificEvent = eventCode switch
        {
            EHCP_EVENT.PAIRED_DEVICE_COMMUNICATION_OK => new EHCP_PAIRED_DEVICE_COMMUNICATION_OK { ehcpEvent = eventCode },
            EHCP_EVENT.PAIRED_DEVICE_BATTERY_STATUS => new EHCP_PAIRED_DEVICE_BATTERY_STATUS { ehcpEvent = eventCode, BatteryStatus = (BatteryStatusEnum)status },
            EHCP_EVENT.MOBILE_BLE_STATUS_RESULT => new EHCP_MOBILE_BLE_STATUS_RESULT { ehcpEvent = eventCode, BleServicesStatus = (BluetoothStatusTypes)status },
            _ => new EHCP_MOBILE_APPLICATION_LOCATION_SERVICES { ehcpEvent = eventCode, LocationsServicesStatus = (LocationStatusTypes)status }
        };
        return new AlertMsg { panelAccount = account, AlertRawId = Guid.NewGuid(), ServerUtcTime = DateTime.UtcNow, SpecificEvent = specificEvent };
    }

    /// <summary> The real-time alert of an alert, as the parser publishes it. </summary>
    private static IAlertRtProcServerMessagePayload RealTimeAlert(AlertMsg alert)
    {
        // The payload comes from the program's factory rather than being constructed directly.
        // Only the alert fields below are then filled in.
        var payload = ProgramContainer.Instance.Resolve<IServerMessagePayloadFactory>().Build<IAlertRtProcServerMessagePayload>();
        payload.iCpId = alert.PanelId;
        payload.iType = "EHCPV";
        // originalMsg holds the event code's name, for example "MOBILE_BLE_STATUS_RESULT".
        payload.originalMsg = alert.SpecificEvent.ehcpEvent.ToString();
        payload.HealthCareEventsMessage = alert;
        return payload;
    }

    private static int OpenAlert(int panelId, string column, int value)
    {
        // The column name is put into the SQL text and the values are passed as parameters.
        // SCOPE_IDENTITY returns the new AlertId. Other columns take their table defaults, and the
        // untouched alerts in these tests are expected to read as not closed.
        return Convert.ToInt32(AdlDatabase.Execute($"INSERT INTO AlertTbl (AlertRawId, CpId, {column}) VALUES (@rawId, @panelId, @value); SELECT SCOPE_IDENTITY()",
            ("@rawId", Guid.NewGuid().ToString()), ("@panelId", panelId), ("@value", value)));
    }

    private static bool IsClosed(int alertId)
    {
        // The IsClosed column is read back and cast directly to bool.
        return (bool)AdlDatabase.Execute("SELECT IsClosed FROM AlertTbl WHERE AlertId = @alertId", ("@alertId", alertId));
    }
}
