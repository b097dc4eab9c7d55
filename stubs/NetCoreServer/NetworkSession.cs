// Stand-in for the NetCoreServer library (not served here): the connection that its TcpSession and
// SslSession share; it reads until the peer or Disconnect closes it.
using System.Net.Sockets;

namespace NetCoreServer;

public abstract class NetworkSession
{
    private TcpClient _client;

    public Guid Id { get; } = Guid.NewGuid();

    public virtual bool Disconnect()
    {
        _client?.Close();
        return true;
    }

    protected virtual void OnConnected()
    {
    }

    protected virtual void OnDisconnected()
    {
    }

    protected virtual void OnReceived(byte[] buffer, long offset, long size)
    {
    }

    internal async Task RunAsync(TcpClient client, Stream stream)
    {
        _client = client;
        OnConnected();
        var buffer = new byte[8192];
        try
        {
            int read;
            while ((read = await stream.ReadAsync(buffer)) > 0)
            {
                OnReceived(buffer, 0, read);
            }
        }
        catch (IOException)
        {
        }
        catch (ObjectDisposedException)
        {
        }
        finally
        {
            client.Close();
            OnDisconnected();
        }
    }
}
