/*
 * Runs the event uploader end to end against the shared database, the local RabbitMQ broker and a
 * local SMTP server. Each test sets up subscribers with plain SQL rows: a Valreza formatter with a
 * chosen transmitter, an age filter, and settings in SystemParameterTbl keyed by subscriber id or
 * by default. Most tests hand a message straight to the subscriber's manager through Send. One
 * test publishes an alert and lets the broker consumers carry it to a file and a mail. Results are
 * read from the per-test folder, the LocalSmtpServer mailbox, a log appender or a static queue.
 */
using System.Collections.Concurrent;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using BL.PanelDetections.Alert;
using log4net;
using log4net.Appender;
using log4net.Repository.Hierarchy;
using Logger = WeR.Infrastructure.Logging.Logger;
using LORRITOR.Eup.FileTransmitter;
using LORRITOR.EventUploader.Infrastructure.Interfaces;
using Newtonsoft.Json.Linq;
using ServiceBroker.Infrastructure.Cache;
using ServiceBroker.Infrastructure.Configuration;
using ServiceBroker.Infrastructure.Enums;
using ServiceBroker.Infrastructure.Interfaces;
using ServiceBroker.Infrastructure.Messages.Payloads;
using WeR.Infrastructure.Enums.AdlEventModel;
using Xunit;

namespace Zeus.Tests;

/// <summary>
/// Tests in this collection do not run in parallel with each other. The SMTP server fixture is
/// created once and shared by every test of the class.
/// </summary>
[Collection(ServiceBrokerFileCollection.Name)]
public sealed class EventUploaderTests : IClassFixture<EventUploaderTests.LocalSmtpServer>, IDisposable
{
    private const string AgeFilter = "LORRITOR.EventUploader.Filters.AgeFilter.AgeFilter";
    private const string ValrezaFormatter = "LORRITOR.EventUploader.Formatters.Valreza.ValrezaFormatter";
    private const string FileTransmitter = "LORRITOR.Eup.FileTransmitter.FileTransmitter";
    private const string DbMessageTransmitter = "LORRITOR.Eup.FileTransmitter.DbMessageTransmitter";
    private const string DbMessageQuantityTransmitter = "LORRITOR.Eup.FileTransmitter.DbMessageQuantityTransmitter";
    private const string EmailTransmitter = "LORRITOR.EventUploader.Transmitters.Email.EmailTransmitter";
    /// <summary>
    /// Shared by all instances and raised with Interlocked, so subscriber ids do not repeat within
    /// the process and settings keyed by id stay apart.
    /// </summary>
    private static int _lastSubscriberId;
    private readonly LocalSmtpServer _smtpServer;
    /// <summary>
    /// A new temporary folder for each test, deleted with its contents in Dispose, so one test's
    /// file counts are not affected by another.
    /// </summary>
    private readonly string _folder = Directory.CreateTempSubdirectory("zeus-eup-").FullName;
    private readonly Guid _alertId = Guid.NewGuid();

    // The data-access classes read the ConnectionString setting on each call; DatabaseTests sets it
    // once for the process.
    static EventUploaderTests()
    {
        RuntimeHelpers.RunClassConstructor(typeof(DatabaseTests).TypeHandle);
    }

    /// <summary>
    /// xUnit runs the constructor before each test, so the default EmailSender rows pointing at the
    /// fixture's port are inserted each time.
    /// </summary>
    public EventUploaderTests(LocalSmtpServer smtpServer)
    {
        _smtpServer = smtpServer;
        SetParameter("default", "EmailSender", "Host", "127.0.0.1");
        SetParameter("default", "EmailSender", "Port", smtpServer.Port.ToString());
        SetParameter("default", "EmailSender", "From", "zeus@localhost");
    }

    [Fact]
    public void HandledAlertReachesTheFileAndTheEmailSubscriberOfItsPanel()
    {
        // Account 00600001 is the one named by the published alert.
        var panelId = Execute("INSERT INTO CpTbl (Account) VALUES ('00600001')");
        var fileSubscriber = AddSubscriber(FileTransmitter, ("EUP_FileTransmitter", "FolderPath", _folder), ("EUP_AgeFilter", "AgeInMinutesFilter", "30"));
        var emailSubscriber = AddSubscriber(EmailTransmitter, ("EUP_EmailTransmitter", "To", "centre@localhost"), ("EUP_EmailTransmitter", "Subject", "Zeus alert"), ("EUP_AgeFilter", "AgeInMinutesFilter", "30"));
        // Both subscribers are linked to the panel, and the panel cache is refreshed next so that
        // it holds the new links.
        Execute($"INSERT INTO EupPanelSubscriberTbl (CpId, SubscriberId) VALUES ({panelId}, {fileSubscriber}), ({panelId}, {emailSubscriber})");
        ProgramContainer.Instance.Resolve<IEupPanelCache>().Refresh();
        // Messages that an earlier run left in the queues would reach this run's panels and subscribers.
        foreach (var queue in new[] { "zeus.eventuploader", "zeus.eventuploader.subscriber" })
        {
            Process.Start("rabbitmqctl", $"-q purge_queue {queue}")!.WaitForExit();
        }

        // The EventUploader subscriber consumers are taken from the cache for the length of the
        // test. The finally block disposes each one and removes it from the cache.
        var consumers = ServiceBrokerConfigurationLoader.GetServiceBrokerConfigurationCollection()
            .GetConfigurationsByType(ServiceBrokerConfigurationBrokerTypeEnum.Subscriber)
            .Where(o => o.LogicUnitId.StartsWith("EventUploader"))
            .Select(o => (o.LogicUnitId, Consumer: ServiceBrokerCache.Instance.Get<IPaganiniConsumer>(o))).ToList();
        try
        {
            var alert = new AlertMsg { panelAccount = "00600001", ServerUtcTime = DateTime.UtcNow, AlertRawId = _alertId, SpecificEvent = new EHCP_EVENT_PANIC_ALARM { ehcpEvent = EHCP_EVENT.PANIC_ALARM } };

            ProgramContainer.Instance.Resolve<EventUploaderPublisher>().Publish(alert);

            // WaitFor polls until a single file holds text; SingleOrDefault would throw if more
            // than one file appeared.
            Assert.Contains($"<AlertID>{_alertId}</AlertID>", WaitFor(() => Directory.GetFiles(_folder).Select(File.ReadAllText).SingleOrDefault()));
            // The mail is found by the recipient set on the email subscriber and is decoded from
            // quoted-printable before the checks.
            var mail = _smtpServer.WaitForMail("centre@localhost");
            Assert.Contains("Subject: Zeus alert", mail);
            Assert.Contains($"<AlertID>{_alertId}</AlertID>", mail);
        }
        finally
        {
            foreach (var (logicUnitId, consumer) in consumers)
            {
                consumer.Dispose();
                ServiceBrokerCache.Instance.Remove(logicUnitId, ServiceBrokerConfigurationBrokerTypeEnum.Subscriber);
            }
        }
    }

    [Theory]
    [InlineData(20, true, true)]
    [InlineData(40, true, false)]
    [InlineData(20, false, true)]
    public void AgeFilterLetsThroughOnlyEventsYoungerThanTheSubscribersAge(int minutesOld, bool ownAge, bool sent)
    {
        var subscriber = AddSubscriber(FileTransmitter, ("EUP_FileTransmitter", "FolderPath", _folder));
        // The age setting is keyed either by the subscriber's id or by default, so the third case
        // shows that the default row applies when the subscriber has none.
        SetParameter(ownAge ? subscriber.ToString() : "default", "EUP_AgeFilter", "AgeInMinutesFilter", "30");

        // With an age of 30 minutes, an event 20 minutes old is sent and written as one file. One
        // 40 minutes old gets NoAction and writes no file.
        var response = Send(subscriber, "Emergency_Panic_Alarm", DateTime.UtcNow.AddMinutes(-minutesOld));

        Assert.Equal(sent ? MessageConsumerResponseTypes.Ok : MessageConsumerResponseTypes.NoAction, response);
        Assert.Equal(sent ? 1 : 0, Directory.GetFiles(_folder).Length);
    }

    [Fact]
    public void ValrezaFormatterWritesTheAlertAsAZennotixAlert()
    {
        var subscriber = AddSubscriber(FileTransmitter, ("EUP_FileTransmitter", "FolderPath", _folder), ("EUP_AgeFilter", "AgeInMinutesFilter", "30"));

        Send(subscriber, "Emergency_Panic_Alarm", DateTime.UtcNow);

        // AgreementID 600002 is the AccountId used by Send, and the summary and trigger texts are
        // the ones AddSubscriber stores. Line endings are normalized so the comparison does not
        // depend on the platform.
        Assert.Equal(
            $"<ZennotixAlert>\n  <AgreementID>600002</AgreementID>\n  <AlertID>{_alertId}</AlertID>\n  <SummaryText>Panic button</SummaryText>\n  <TriggerCondition>Pressed</TriggerCondition>\n</ZennotixAlert>",
            File.ReadAllText(Directory.GetFiles(_folder).Single()).ReplaceLineEndings("\n"));
    }

    [Theory]
    [InlineData("Fire_Alarm", MessageConsumerResponseTypes.NoAction)]
    [InlineData("HOME_ARMED", MessageConsumerResponseTypes.ToDeadLetter)]
    public void EventTheFormatterDoesNotTakeIsNotSent(string eventCode, MessageConsumerResponseTypes expected)
    {
        var subscriber = AddSubscriber(FileTransmitter, ("EUP_FileTransmitter", "FolderPath", _folder), ("EUP_AgeFilter", "AgeInMinutesFilter", "30"));

        // Fire_Alarm gets NoAction and HOME_ARMED goes to the dead letter, and neither writes a
        // file.
        Assert.Equal(expected, Send(subscriber, eventCode, DateTime.UtcNow));
        Assert.Empty(Directory.GetFiles(_folder));
    }

    [Fact]
    public void DbTransmitterLogsTheFormattedEvent()
    {
        // The appender is added to the root logger of the repository used by Logger's assembly, so
        // it receives the transmitter's log lines.
        var log = new MemoryAppender();
        ((Hierarchy)LogManager.GetRepository(typeof(Logger).Assembly)).Root.AddAppender(log);
        var subscriber = AddSubscriber(DbMessageTransmitter, ("EUP_AgeFilter", "AgeInMinutesFilter", "30"));

        Assert.Equal(MessageConsumerResponseTypes.Ok, Send(subscriber, "Emergency_Panic_Alarm", DateTime.UtcNow));

        // WaitFor throws TimeoutException, failing the test, when no line holding SUCCESS!!! and
        // the alert id appears within about ten seconds.
        WaitFor(() => log.GetEvents().Select(o => o.RenderedMessage).FirstOrDefault(o => o.Contains("SUCCESS!!!") && o.Contains(_alertId.ToString())));
        ((Hierarchy)LogManager.GetRepository(typeof(Logger).Assembly)).Root.RemoveAppender(log);
    }

    [Fact]
    public void DbQuantityTransmitterQueuesTheFormattedEventForItsBatch()
    {
        var subscriber = AddSubscriber(DbMessageQuantityTransmitter, ("EUP_AgeFilter", "AgeInMinutesFilter", "30"));

        Assert.Equal(MessageConsumerResponseTypes.Ok, Send(subscriber, "Emergency_Panic_Alarm", DateTime.UtcNow));

        // The batch is logged by a five-minute timer; the shared queue holds it until then.
        var batch = (IEnumerable<string>)typeof(DbMessageQuantityTransmitter).GetField("DbTransmitterQueue", BindingFlags.NonPublic | BindingFlags.Static)!.GetValue(null);
        Assert.Contains(batch, o => o.Contains(_alertId.ToString()));
    }

    [Fact]
    public void TransmitterFailurePutsTheSubscriberIntoErrorModeUntilASendSucceeds()
    {
        // A folder that does not exist yet makes the first file write fail.
        var folder = Path.Combine(_folder, "missing");
        var subscriber = AddSubscriber(FileTransmitter, ("EUP_FileTransmitter", "FolderPath", folder), ("EUP_AgeFilter", "AgeInMinutesFilter", "30"));
        var errorModes = new List<bool>();
        // Each change of error mode is recorded, so the list shows both the switch into error mode
        // and the switch back.
        ProgramContainer.Instance.Resolve<IEupSubscriberManagerCache>().Get(subscriber).OnTransmissionErrorStateChanged += (_, e) => errorModes.Add(e.InErrorMode);

        Assert.Equal(MessageConsumerResponseTypes.Error, Send(subscriber, "Emergency_Panic_Alarm", DateTime.UtcNow));
        Assert.Equal(new[] { true }, errorModes);

        Directory.CreateDirectory(folder);
        // Once the folder exists, the next send succeeds and error mode ends, which adds false.
        Assert.Equal(MessageConsumerResponseTypes.Ok, Send(subscriber, "Emergency_Panic_Alarm", DateTime.UtcNow));
        Assert.Equal(new[] { true, false }, errorModes);
    }

    [Fact]
    public void EmailSubscriberWithoutSubjectSendsNothing()
    {
        var subscriber = AddSubscriber(EmailTransmitter, ("EUP_EmailTransmitter", "To", "nosubject@localhost"), ("EUP_AgeFilter", "AgeInMinutesFilter", "30"));

        // Both sends fail without a subject, and the mailbox check waits only one second for a
        // mail that is not expected.
        Assert.Equal(MessageConsumerResponseTypes.Error, Send(subscriber, "Emergency_Panic_Alarm", DateTime.UtcNow));
        Assert.Equal(MessageConsumerResponseTypes.Error, Send(subscriber, "Emergency_Panic_Alarm", DateTime.UtcNow));
        Assert.Null(_smtpServer.WaitForMail("nosubject@localhost", TimeSpan.FromSeconds(1)));
    }

    public void Dispose()
    {
        Directory.Delete(_folder, true);
    }

    /// <summary> The subscriber's message for an alert of account 00600002, as the panel's consumer makes it. </summary>
    private MessageConsumerResponseTypes Send(int subscriber, string eventCode, DateTime serverUtcTime)
    {
        // The Data JSON holds the alert's server UTC time, raw id and account. ServerUtcTime is
        // the value the age filter tests vary.
        var message = new EupSubscriberManagerInternalServerMessagePayload
        {
            Identifier = subscriber.ToString(),
            AccountId = 600002,
            EventCode = eventCode,
            Data = new JObject { ["ServerUtcTime"] = serverUtcTime, ["AlertRawId"] = _alertId, ["panelAccount"] = "00600002" }.ToString()
        };
        // The cache returns the subscriber's manager by id, and the tests compare the response
        // type of its send.
        return ProgramContainer.Instance.Resolve<IEupSubscriberManagerCache>().Get(subscriber).SendMessage(message).ResponseType;
    }

    /// <summary> A subscriber with the age filter and the Valreza formatter, and the given transmitter and settings. </summary>
    private static int AddSubscriber(string transmitter, params (string CallerName, string Key, string Value)[] settings)
    {
        var subscriber = Interlocked.Increment(ref _lastSubscriberId);
        // Every subscriber gets the Valreza formatter and the age filter; only the transmitter
        // differs.
        Execute($"INSERT INTO EupSubscriberTbl (SubscriberId, FormatterType, TransmitterType) VALUES ({subscriber}, '{ValrezaFormatter}', '{transmitter}')");
        Execute($"INSERT INTO EupSubscriberFilterTbl (SubscriberId, FilterType) VALUES ({subscriber}, '{AgeFilter}')");
        // These two texts appear in the formatter's output, as the ZennotixAlert test checks.
        SetParameter(subscriber.ToString(), "EUP_ValrezaFormatter", "SummaryText", "Panic button");
        SetParameter(subscriber.ToString(), "EUP_ValrezaFormatter", "TriggerCondition", "Pressed");
        foreach (var (callerName, key, value) in settings)
        {
            // Extra settings are keyed by the subscriber's id as the caller identifier.
            SetParameter(subscriber.ToString(), callerName, key, value);
        }

        return subscriber;
    }

    private static void SetParameter(string callerIdentifier, string callerName, string key, string value)
    {
        Execute("INSERT INTO SystemParameterTbl (CallerIdentifier, CallerName, ParameterKey, Value) VALUES (@identifier, @callerName, @key, @value)",
            ("@identifier", callerIdentifier), ("@callerName", callerName), ("@key", key), ("@value", value));
    }

    /// <returns>the id of the row inserted</returns>
    private static int Execute(string sql, params (string Name, object Value)[] parameters)
    {
        using var connection = new SqlConnection(Environment.GetEnvironmentVariable("ConnectionString"));
        connection.Open();
        // SCOPE_IDENTITY returns the identity value of the row just inserted by this command;
        // callers that only set parameters ignore it.
        var command = new SqlCommand(sql + "; SELECT SCOPE_IDENTITY()", connection);
        foreach (var (name, value) in parameters)
        {
            command.Parameters.AddWithValue(name, value);
        }

        return Convert.ToInt32(command.ExecuteScalar());
    }

    private static T WaitFor<T>(Func<T> read) where T : class
    {
        // Tries up to 100 times, 100 ms apart, so for about ten seconds. It returns the first
        // non-null value and throws TimeoutException if none comes.
        for (var attempt = 0; attempt < 100; attempt++)
        {
            var value = read();
            if (value != null)
            {
                return value;
            }

            Thread.Sleep(100);
        }

        throw new TimeoutException();
    }

    /// <summary>
    /// Debian's aiosmtpd on a free localhost port, keeping each mail it takes in a Maildir.
    /// </summary>
    public sealed class LocalSmtpServer : IDisposable
    {
        private readonly string _directory = Directory.CreateTempSubdirectory("zeus-mail-").FullName;
        private readonly Process _process;

        public LocalSmtpServer()
        {
            // Binding to port 0 lets the system choose a free port, which is read and released
            // before aiosmtpd is told to listen on it.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            // The Mailbox handler writes each mail as a file in a Maildir under mail, and
            // WaitForMail reads that Maildir's new folder.
            _process = Process.Start("/usr/bin/python3", $"-m aiosmtpd -n -l 127.0.0.1:{Port} -c aiosmtpd.handlers.Mailbox {Path.Combine(_directory, "mail")}");
            // The constructor returns only after a TCP connection to the port succeeds, that is,
            // once the server accepts connections.
            WaitFor(() =>
            {
                try
                {
                    using var client = new TcpClient("127.0.0.1", Port);
                    return client;
                }
                catch (SocketException)
                {
                    return null;
                }
            });
        }

        public int Port { get; }

        /// <returns>the first mail to the recipient, its quoted-printable text decoded, or null when none comes in time</returns>
        public string WaitForMail(string recipient, TimeSpan? timeout = null)
        {
            // The do-while loop reads the mailbox at least once, even with a zero timeout.
            var due = DateTime.UtcNow + (timeout ?? TimeSpan.FromSeconds(10));
            do
            {
                var mail = Directory.GetFiles(Path.Combine(_directory, "mail", "new")).Select(File.ReadAllText).FirstOrDefault(o => o.Contains($"To: {recipient}"));
                if (mail != null)
                {
                    // Decodes quoted-printable text. The first replace removes soft line breaks,
                    // an equals sign at the end of a line. The second turns each =XX into its
                    // character, for example =3D into an equals sign.
                    return Regex.Replace(Regex.Replace(mail, "=\r?\n", string.Empty), "=([0-9A-F]{2})", o => ((char)Convert.ToInt32(o.Groups[1].Value, 16)).ToString());
                }

                Thread.Sleep(100);
            }
            while (DateTime.UtcNow < due);

            return null;
        }

        public void Dispose()
        {
            // The process is killed and waited for before its mail directory is deleted.
            _process.Kill();
            _process.WaitForExit();
            Directory.Delete(_directory, true);
        }
    }
}
