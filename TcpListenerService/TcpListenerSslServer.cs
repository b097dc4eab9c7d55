using System.Net;
using System.Net.Sockets;
using NetCoreServer;
using WeR.Infrastructure.Logging;
using WeR.Infrastructure.Logging.Entites;

namespace TcpListenerService;

public class TcpListenerSslServer : SslServer
{
    //Event οταν επιλεγεί να σβηστούν συγκεκριμένα sessionids
    private readonly IConnectionTimeoutContainerHelper _connectionTimeoutContainer;

    private readonly Logger _logger = new(typeof(TcpListenerTcpServer), WeRLogicalUnit.ZeusWindowsServices);

    
    public TcpListenerSslServer(SslContext context, IPAddress address, int port, int connectionTimeout) : base(
        context, address, port)
    {
        // The helper may return null, so every use of the container below checks for null first;
        // with no container, sessions are never disconnected for timeout.
        _connectionTimeoutContainer = ConnectionTimeoutValueHelper.GetConnectionTimeoutContainer(connectionTimeout);

        //Αν υπαρχουν containers τοτε εχω το event
        if (_connectionTimeoutContainer != null)
        {
            _connectionTimeoutContainer.OnRemoveSessions += ConnectionTimeoutContainerOnRemoveSessions;
        }
    }

    /// <summary>
    /// Μέθοδος που καλείται όταν υπαρχει τουλάχιστον ένα session που έχει κλείσμο από χρόνο
    /// </summary>
    private void ConnectionTimeoutContainerOnRemoveSessions(List<Guid> sessionIds)
    {
        // A listed session may already have closed by the time this runs, so FindSession can
        // return null and that id is skipped.
        foreach (var item in sessionIds)
        {
            // Αν υπαρχει το sessionid
            var session = FindSession(item);

            //disconnect session
            session?.Disconnect();
        }
    }

    /// <summary>
    /// Δημιουργία session
    /// </summary>
    protected override SslSession CreateSession()
    {
        // Each session gets the same container, which may be null, so it can take part in
        // idle-timeout tracking.
        return new TcpListenerSslSession(this,_connectionTimeoutContainer);
    }

    /// <summary>
    /// ONSTOP
    /// </summary>
    protected override void OnStopped()
    {
        //Αν υπαρχει connection container disable event // stop container
        if (_connectionTimeoutContainer != null)
        {
             // Unsubscribing before OnStop means no timeout disconnects reach this server once it
             // has stopped.
             _connectionTimeoutContainer.OnRemoveSessions -=  ConnectionTimeoutContainerOnRemoveSessions;
            _connectionTimeoutContainer.OnStop();
        }
    }


    /// <summary>
    /// ON SERVER ERROR
    /// </summary>
    protected override void OnError(SocketError error)
    {
        _logger.ErrorWithoutException(nameof(OnError), "TCP listener server caught an error with code {errorCode}",
            error);
    }
}
