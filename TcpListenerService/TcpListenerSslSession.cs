using NetCoreServer;

namespace TcpListenerService;

/// <summary>
/// A panel's TLS connection: what it sends goes to the parser's queue, and each receipt counts as
/// activity for the idle timeout.
/// </summary>
public class TcpListenerSslSession : SslSession
{
    private readonly IConnectionTimeoutContainerHelper _connectionTimeoutContainer;
    private readonly PanelMessageReader _reader = new();

    public TcpListenerSslSession(TcpListenerSslServer server, IConnectionTimeoutContainerHelper connectionTimeoutContainer) : base(server)
    {
        _connectionTimeoutContainer = connectionTimeoutContainer;
    }

    protected override void OnConnected()
    {
        _connectionTimeoutContainer?.Touch(Id);
    }

    protected override void OnReceived(byte[] buffer, long offset, long size)
    {
        _connectionTimeoutContainer?.Touch(Id);
        _reader.Read(buffer, offset, size);
    }

    protected override void OnDisconnected()
    {
        _connectionTimeoutContainer?.Remove(Id);
    }
}
