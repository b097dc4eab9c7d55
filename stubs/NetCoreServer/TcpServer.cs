// Stand-in for NetCoreServer.TcpServer (not served here): a plain TCP server over System.Net.Sockets.
using System.Net;

namespace NetCoreServer;

public class TcpServer : NetworkServer
{
    public TcpServer(IPAddress address, int port) : base(address, port)
    {
    }

    public TcpSession FindSession(Guid id)
    {
        return (TcpSession)Find(id);
    }

    protected virtual TcpSession CreateSession()
    {
        return new TcpSession(this);
    }

    internal override NetworkSession CreateNetworkSession()
    {
        return CreateSession();
    }
}
