// Stand-in for NetCoreServer.SslServer (not served here): a TLS server over System.Net.Sockets and
// SslStream, with the certificate of its SslContext.
using System.Net;
using System.Net.Security;
using System.Net.Sockets;

namespace NetCoreServer;

public class SslServer : NetworkServer
{
    public SslServer(SslContext context, IPAddress address, int port) : base(address, port)
    {
        Context = context;
    }

    public SslContext Context { get; }

    public SslSession FindSession(Guid id)
    {
        return (SslSession)Find(id);
    }

    protected virtual SslSession CreateSession()
    {
        return new SslSession(this);
    }

    internal override NetworkSession CreateNetworkSession()
    {
        return CreateSession();
    }

    internal override async Task<Stream> OpenStreamAsync(TcpClient client)
    {
        var sslStream = new SslStream(client.GetStream(), false);
        await sslStream.AuthenticateAsServerAsync(Context.Certificate, false, Context.Protocols, false);
        return sslStream;
    }
}
