// Stand-in for NetCoreServer.SslSession (not served here): one TLS connection.
namespace NetCoreServer;

public class SslSession : NetworkSession
{
    public SslSession(SslServer server)
    {
        Server = server;
    }

    public SslServer Server { get; }
}
