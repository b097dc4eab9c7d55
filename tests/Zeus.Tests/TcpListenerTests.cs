/*
 * A TcpListenerTcpServer is started on loopback in the constructor and stopped in Dispose. Port 0
 * lets the system choose the port, which is read back through Endpoint. A BrokerTestService on
 * PanelMessageReader.ParserLogicUnit receives what the server publishes. The tests write raw bytes
 * over a TcpClient and check the payloads that arrive, or that an idle connection is closed.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;
using ServiceBroker.Infrastructure.Interfaces.Payloads;
using TcpListenerService;
using Xunit;

namespace Zeus.Tests;

[Collection(ServiceBrokerFileCollection.Name)]
public sealed class TcpListenerTests : IDisposable
{
    private const string Alert = "EHCP0490101010010000012345678000240101120000E#0#000000000000P01000000000AUPR!3C7E";
    private readonly BrokerTestService _parserQueue = new(PanelMessageReader.ParserLogicUnit);
    private readonly TcpListenerTcpServer _server = new(IPAddress.Loopback, 0, 2);

    public TcpListenerTests()
    {
        _server.Start();
    }

    [Fact]
    public void PanelMessagesSentOverTcpReachTheParserQueueAsTheirBytePayloads()
    {
        var activityFile = "EHCA001VER00000008...";
        // Content-Length equals the body's length, so the server can tell where the upload ends.
        var upload = $"PUT home/log/1234567824010112 HTTP/1.1\r\nContent-Length: {activityFile.Length}\r\n\r\n{activityFile}";
        using var client = new TcpClient();
        client.Connect(_server.Endpoint);
        // Latin1 maps each character to one byte, so string lengths and byte counts agree.
        var bytes = Encoding.Latin1.GetBytes(Alert + upload);
        // Splitting the write at byte 30 cuts the alert in half, so the server has to join the two
        // reads.
        client.GetStream().Write(bytes, 0, 30);
        client.GetStream().Write(bytes, 30, bytes.Length - 30);

        var alert = Assert.IsAssignableFrom<IAlertByteServerMessagePayload>(_parserQueue.Consumer.Next());
        Assert.Equal(Alert, Encoding.Latin1.GetString(alert.Data));
        // The activities payload holds the whole upload, request line and headers included.
        var activities = Assert.IsAssignableFrom<IActivitiesByteServerMessagePayload>(_parserQueue.Consumer.Next());
        Assert.Equal(upload, Encoding.Latin1.GetString(activities.Data));
    }

    [Fact]
    public void DataThatIsNoPanelMessageIsDroppedUpToTheNextMessage()
    {
        using var client = new TcpClient();
        client.Connect(_server.Endpoint);
        // The garbage line comes before the alert and must yield no payload of its own.
        var bytes = Encoding.Latin1.GetBytes("HELLO GARBAGE\r\n" + Alert);
        client.GetStream().Write(bytes, 0, bytes.Length);

        var alert = Assert.IsAssignableFrom<IAlertByteServerMessagePayload>(_parserQueue.Consumer.Next());
        Assert.Equal(Alert, Encoding.Latin1.GetString(alert.Data));
    }

    [Fact]
    public void IdleConnectionIsDroppedAfterTheTimeout()
    {
        using var client = new TcpClient();
        client.Connect(_server.Endpoint);
        // The 10-second receive timeout is longer than the expected drop, so Read returns 0 when
        // the server closes the connection rather than failing on the timeout.
        client.ReceiveTimeout = 10000;

        var started = DateTime.UtcNow;
        var read = client.GetStream().Read(new byte[1], 0, 1);

        Assert.Equal(0, read);
        // The close must come after at least 1.5 and at most 5 seconds.
        Assert.InRange(DateTime.UtcNow - started, TimeSpan.FromSeconds(1.5), TimeSpan.FromSeconds(5));
    }

    public void Dispose()
    {
        _server.Stop();
        _parserQueue.Dispose();
    }
}
