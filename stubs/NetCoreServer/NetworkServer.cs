// Stand-in for the NetCoreServer library (not served here): the accept loop that its TcpServer and
// SslServer share, over System.Net.Sockets, written from what TcpListenerService calls.
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;

namespace NetCoreServer;

public abstract class NetworkServer
{
    private readonly ConcurrentDictionary<Guid, NetworkSession> _sessions = new();
    private TcpListener _listener;

    protected NetworkServer(IPAddress address, int port)
    {
        Endpoint = new IPEndPoint(address, port);
    }

    /// <summary> Where the server listens; after Start it holds the bound port. </summary>
    public IPEndPoint Endpoint { get; private set; }

    /// <summary>
    /// Start returns true even when the server is already started, and Stop returns true when it is
    /// not started; NetCoreServer returns false in both cases.
    /// </summary>
    public bool Start()
    {
        _listener = new TcpListener(Endpoint);
        _listener.Start();
        Endpoint = (IPEndPoint)_listener.LocalEndpoint;
        _ = AcceptAsync(_listener);
        return true;
    }

    public bool Stop()
    {
        var listener = _listener;
        _listener = null;
        listener?.Stop();
        foreach (var session in _sessions.Values)
        {
            session.Disconnect();
        }

        OnStopped();
        return true;
    }

    protected virtual void OnStopped()
    {
    }

    protected virtual void OnError(SocketError error)
    {
    }

    internal abstract NetworkSession CreateNetworkSession();

    internal virtual Task<Stream> OpenStreamAsync(TcpClient client)
    {
        return Task.FromResult<Stream>(client.GetStream());
    }

    internal NetworkSession Find(Guid id)
    {
        return _sessions.TryGetValue(id, out var session) ? session : null;
    }

    private async Task AcceptAsync(TcpListener listener)
    {
        while (_listener == listener)
        {
            try
            {
                _ = ServeAsync(await listener.AcceptTcpClientAsync());
            }
            catch (SocketException ex)
            {
                // A stopped listener ends its pending accept; that is no error.
                if (_listener == listener)
                {
                    OnError(ex.SocketErrorCode);
                }
            }
            catch (ObjectDisposedException)
            {
            }
        }
    }

    private async Task ServeAsync(TcpClient client)
    {
        Stream stream;
        try
        {
            stream = await OpenStreamAsync(client);
        }
        catch (Exception)
        {
            client.Dispose();
            return;
        }

        var session = CreateNetworkSession();
        _sessions[session.Id] = session;
        await session.RunAsync(client, stream);
        _sessions.TryRemove(session.Id, out _);
    }
}
