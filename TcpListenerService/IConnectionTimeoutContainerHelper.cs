namespace TcpListenerService;

/// <summary>
/// Keeps the last activity of each session and reports the sessions idle for longer than the timeout.
/// </summary>
public interface IConnectionTimeoutContainerHelper
{
    event Action<List<Guid>> OnRemoveSessions;

    /// <summary> Records activity on a session, or its start. </summary>
    void Touch(Guid sessionId);

    void Remove(Guid sessionId);

    void OnStop();
}
