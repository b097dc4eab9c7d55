// Stand-in for NetCoreServer.TcpSession (not served here): one plain TCP connection.
namespace NetCoreServer;

public class TcpSession : NetworkSession
{
    public TcpSession(TcpServer server)
    {
        Server = server;
    }

    public TcpServer Server { get; }
}
