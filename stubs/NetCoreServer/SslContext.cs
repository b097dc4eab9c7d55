// Stand-in for NetCoreServer.SslContext (not served here): the protocols and server certificate of
// a TLS server.
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;

namespace NetCoreServer;

public class SslContext
{
    public SslContext(SslProtocols protocols, X509Certificate2 certificate)
    {
        Protocols = protocols;
        Certificate = certificate;
    }

    public SslProtocols Protocols { get; }

    public X509Certificate2 Certificate { get; }
}
