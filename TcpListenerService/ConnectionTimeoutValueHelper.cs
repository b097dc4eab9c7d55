namespace TcpListenerService;

public static class ConnectionTimeoutValueHelper
{
    /// <summary>
    /// A container that drops sessions idle for the given seconds; none for zero or less, so that
    /// sessions then never time out.
    /// </summary>
    public static IConnectionTimeoutContainerHelper GetConnectionTimeoutContainer(int connectionTimeout)
    {
        return connectionTimeout > 0 ? new ConnectionTimeoutContainerHelper(TimeSpan.FromSeconds(connectionTimeout)) : null;
    }
}
