/*
 * A NetCoreServer TCP server whose sessions all share one idle-timeout container, built from the
 * timeout in seconds. Each report of idle session ids from that container becomes a disconnect of
 * those sessions. With a timeout of zero or less there is no container and nothing is subscribed,
 * so sessions stay until they close on their own.
 */
using System.Net;
using System.Net.Sockets;
using NetCoreServer;
using WeR.Infrastructure.Logging;
using WeR.Infrastructure.Logging.Entites;

namespace TcpListenerService;

/// <summary>
/// The plain-TCP twin of TcpListenerSslServer: panels' connections, dropped when idle for the
/// connection timeout.
/// </summary>
public class TcpListenerTcpServer : TcpServer
{
    private readonly IConnectionTimeoutContainerHelper _connectionTimeoutContainer;

    private readonly Logger _logger = new(typeof(TcpListenerTcpServer), WeRLogicalUnit.ZeusWindowsServices);

    public TcpListenerTcpServer(IPAddress address, int port, int connectionTimeout) : base(address, port)
    {
        _connectionTimeoutContainer = ConnectionTimeoutValueHelper.GetConnectionTimeoutContainer(connectionTimeout);
        if (_connectionTimeoutContainer != null)
        {
            _connectionTimeoutContainer.OnRemoveSessions += ConnectionTimeoutContainerOnRemoveSessions;
        }
    }

    private void ConnectionTimeoutContainerOnRemoveSessions(List<Guid> sessionIds)
    {
        foreach (var item in sessionIds)
        {
            // A session that has already gone is not found and is skipped.
            FindSession(item)?.Disconnect();
        }
    }

    protected override TcpSession CreateSession()
    {
        // Every session gets the same container, or null when there is no timeout.
        return new TcpListenerTcpSession(this, _connectionTimeoutContainer);
    }

    protected override void OnStopped()
    {
        if (_connectionTimeoutContainer != null)
        {
            // The handler is unhooked and the container's timer is stopped, so no idle scan
            // reaches this server after it stops.
            _connectionTimeoutContainer.OnRemoveSessions -= ConnectionTimeoutContainerOnRemoveSessions;
            _connectionTimeoutContainer.OnStop();
        }
    }

    protected override void OnError(SocketError error)
    {
        // Socket errors are only logged here.
        _logger.ErrorWithoutException(nameof(OnError), "TCP listener server caught an error with code {errorCode}", error);
    }
}
