/*
 * Drives device tamper alerts through the parser consumer while the PostponedEvents subscriber
 * runs, and checks which alerts reach the "Parser" test service and how long they take. The static
 * constructor stores the default postponing interval before any test runs. Each test instance gets
 * its own panel, purges the two postponed-event queues and then takes the subscriber from the
 * broker cache. Dispose disposes that subscriber and removes it from the cache. Tamper builds a
 * TTT alert through ParserTests.Alert, hands its bytes to the parser and returns the message text,
 * which tests compare with what is published.
 */
using System.Diagnostics;
using System.Text;
using BL.PanelDetections.ParsingMessageConsumer;
using ServiceBroker.Infrastructure.Cache;
using ServiceBroker.Infrastructure.Configuration;
using ServiceBroker.Infrastructure.Interfaces;
using ServiceBroker.Infrastructure.Interfaces.Consumer;
using ServiceBroker.Infrastructure.Interfaces.Payloads;
using WeR.Infrastructure.Enums.AdlEventModel;
using WeR.Infrastructure.Interfaces.Notification;
using Xunit;

namespace Zeus.Tests;

/// <summary>
/// Device tampers through the program's parser consumer, with its PostponedEvents consumer running: what is
/// published as a real-time alert (seen on a test service of "Parser"), and when. The postponing
/// interval is set to two seconds.
/// </summary>
[Collection(ServiceBrokerFileCollection.Name)]
public sealed class PostponedEventTests : IDisposable
{
    private const int IntervalSeconds = 2;
    private const string LogicUnit = "PostponedEvents";

    static PostponedEventTests()
    {
        // Prepare is empty; calling it runs ParserDatabase's class constructor, so the database
        // and time zones are ready before the parameter row below is inserted.
        ParserDatabase.Prepare();
        // The interval is stored as text. The timing assertions use IntervalSeconds, so the stored
        // value and the constant change together.
        AdlDatabase.Execute("INSERT INTO SystemParameterTbl (CallerIdentifier, CallerName, ParameterKey, Value) VALUES ('default', 'NotificationEventParameters', 'DefaultInterval', @interval)",
            ("@interval", IntervalSeconds.ToString()));
    }

    private readonly IServiceBrokerMessageConsumer _parser = ProgramContainer.Instance.Resolve<IServiceBrokerMessageConsumer>(ParserMessageConsumer.RegistrationName);
    private readonly BrokerTestService _realTimeAlerts = new("Parser");
    private readonly IPaganiniConsumer _postponedEvents;
    private readonly (string Account, int PanelId) _panel = ParserDatabase.AddPanel();

    public PostponedEventTests()
    {
        // Postponed events that an earlier run left would be checked against this run's devices.
        foreach (var queue in new[] { "zeus.postponedevents", "zeus.postponedevents.wait" })
        {
            // The process is awaited, so each purge is finished before this test parses any
            // tamper.
            Process.Start("rabbitmqctl", $"-q purge_queue {queue}")!.WaitForExit();
        }

        var subscriber = ServiceBrokerConfigurationLoader.GetServiceBrokerConfigurationCollection().GetByItemBy(LogicUnit, ServiceBrokerConfigurationBrokerTypeEnum.Subscriber);
        _postponedEvents = ServiceBrokerCache.Instance.Get<IPaganiniConsumer>(subscriber);
    }

    [Fact]
    public void TamperIsHeldBackAndPublishedAsTheRealTimeAlertWhenTheIntervalIsOver()
    {
        var stopwatch = Stopwatch.StartNew();
        var tamper = Tamper(3, 10);

        var published = Assert.IsAssignableFrom<IAlertRtProcServerMessagePayload>(_realTimeAlerts.Consumer.Next());

        // The alert arrives only after the interval, so at least 2 seconds have passed since the
        // tamper was parsed.
        Assert.True(stopwatch.Elapsed >= TimeSpan.FromSeconds(IntervalSeconds));
        Assert.Equal((_panel.PanelId, 3, "EHCPV", tamper, new DateTime(2024, 3, 1, 10, 30, 0)), (published.iCpId, published.iDevId, published.iType, published.originalMsg, published.dTime));
    }

    [Fact]
    public void TamperThatEndsWithinTheIntervalIsNotPublishedNorIsItsEnd()
    {
        // Device 3's tamper and its end (flag "D", sequence 11) both fall within the interval, so
        // neither is published; device 4's tamper is then the first alert to arrive.
        Tamper(3, 10);
        Tamper(3, 11, "D");
        var otherDevicesTamper = Tamper(4, 10);

        var published = Assert.IsAssignableFrom<IAlertRtProcServerMessagePayload>(_realTimeAlerts.Consumer.Next());

        Assert.Equal((4, otherDevicesTamper), (published.iDevId, published.originalMsg));
    }

    [Fact]
    public void NewerTamperWithinTheIntervalPostponesTheCheckAgainAndIsPublishedInstead()
    {
        var stopwatch = Stopwatch.StartNew();
        Tamper(3, 10);
        // The second tamper is parsed after 1 second. It restarts the wait, so nothing is
        // published before 1 + 2 seconds, which the assertion rounds up to 2 * 2 = 4.
        Thread.Sleep(TimeSpan.FromSeconds(IntervalSeconds / 2.0));
        var newerTamper = Tamper(3, 12);

        var published = Assert.IsAssignableFrom<IAlertRtProcServerMessagePayload>(_realTimeAlerts.Consumer.Next());

        Assert.True(stopwatch.Elapsed >= TimeSpan.FromSeconds(2 * IntervalSeconds));
        Assert.Equal(newerTamper, published.originalMsg);
        // The older tamper is not published later either: no other alert arrives within another
        // full interval.
        Assert.Null(_realTimeAlerts.Consumer.Next(TimeSpan.FromSeconds(IntervalSeconds)));
    }

    [Fact]
    public void EndOfAPublishedTamperIsPublishedAtOnce()
    {
        var notificationEventHandler = ProgramContainer.Instance.Resolve<INotificationEventHandler>();
        var tamper = new ParseV1Alerts().ParseBytes(Encoding.ASCII.GetBytes(Alert(3, 10, "A")));
        // Marking the tamper as both notified and alerted makes it look already published, so its
        // end is not held back.
        notificationEventHandler.SetNotificationSent(tamper, EHCP_EVENT.EHCP_EVENT_DEVICE_TAMPERED);
        notificationEventHandler.SetAlertSent(tamper, EHCP_EVENT.EHCP_EVENT_DEVICE_TAMPERED);
        var stopwatch = Stopwatch.StartNew();

        var end = Tamper(3, 11, "D");

        var published = Assert.IsAssignableFrom<IAlertRtProcServerMessagePayload>(_realTimeAlerts.Consumer.Next());
        // Arriving within the interval shows that the end was not postponed.
        Assert.True(stopwatch.Elapsed < TimeSpan.FromSeconds(IntervalSeconds));
        Assert.Equal((3, end), (published.iDevId, published.originalMsg));
    }

    public void Dispose()
    {
        _postponedEvents.Dispose();
        ServiceBrokerCache.Instance.Remove(LogicUnit, ServiceBrokerConfigurationBrokerTypeEnum.Subscriber);
        _realTimeAlerts.Dispose();
    }

    /// <summary> A tamper (start flag "A") or its end of the panel's device, parsed; the message. </summary>
    private string Tamper(int deviceNumber, long sequence, string startFlag = "A")
    {
        var alert = Alert(deviceNumber, sequence, startFlag);
        _parser.HandleMessage(ParserTests.Payload<IAlertByteServerMessagePayload>(Encoding.ASCII.GetBytes(alert)));
        return alert;
    }

    /// <summary> TTT: the tamper kind, the device, its radio level and the sequence in hex. </summary>
    private string Alert(int deviceNumber, long sequence, string startFlag)
    {
        // For device 3 and sequence 10, the data is "1" + "003" + "080" + "0000000A" =
        // "1003080000000A".
        return ParserTests.Alert(_panel.Account, "TTT", "1" + deviceNumber.ToString("D3") + "080" + sequence.ToString("X8"), startFlag);
    }
}
