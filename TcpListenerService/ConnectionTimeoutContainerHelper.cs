/*
 * Keeps each session's last activity time in a concurrent map that Touch and Remove update from
 * session threads. A timer scans the map one second after construction and then every second,
 * removes the sessions older than the timeout and reports them together in one OnRemoveSessions
 * call. OnStop ends the scans.
 */
using System.Collections.Concurrent;

namespace TcpListenerService;

/// <summary>
/// Checks every second for sessions idle longer than the timeout and reports them once.
/// </summary>
public class ConnectionTimeoutContainerHelper : IConnectionTimeoutContainerHelper
{
    private readonly ConcurrentDictionary<Guid, DateTime> _lastActivity = new();
    private readonly TimeSpan _timeout;
    private readonly Timer _timer;

    public ConnectionTimeoutContainerHelper(TimeSpan timeout)
    {
        _timeout = timeout;
        _timer = new Timer(_ => RemoveIdleSessions(), null, TimeSpan.FromSeconds(1), TimeSpan.FromSeconds(1));
    }

    public event Action<List<Guid>> OnRemoveSessions;

    public void Touch(Guid sessionId)
    {
        _lastActivity[sessionId] = DateTime.UtcNow;
    }

    public void Remove(Guid sessionId)
    {
        _lastActivity.TryRemove(sessionId, out _);
    }

    public void OnStop()
    {
        _timer.Dispose();
    }

    private void RemoveIdleSessions()
    {
        // With a 30 s timeout, a session last touched 31 s ago falls before idleSince and goes,
        // while one touched 29 s ago stays.
        var idleSince = DateTime.UtcNow - _timeout;
        var idle = _lastActivity.Where(o => o.Value < idleSince).Select(o => o.Key).ToList();
        // Removed before the event is raised, so a reported session is not reported again unless a
        // later Touch adds it back.
        idle.ForEach(Remove);
        if (idle.Count > 0)
        {
            OnRemoveSessions?.Invoke(idle);
        }
    }
}
