/*
 * A lock-guarded string stack that empties itself on a timer and writes each batch to the log.
 * AddMessage pushes under the lock. The timer handler snapshots and clears under the same lock,
 * then logs the count and the JSON of the batch outside it.
 */
using WeR.Infrastructure.Logging.Entites;
using WeR.Infrastructure.Logging;
using WeR.Infrastructure.TimerUtils;
using Timer = System.Timers.Timer;

namespace LORRITOR.Eup.FileTransmitter;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Timers;


internal class DbTransmitterQueue : ConcurrentStack<string>
{
    private const int TimerIntervalMinutes = 5;
    private static readonly Logger Logger = new(typeof(DbTransmitterQueue), WeRLogicalUnit.Login);
    private readonly object _locker = new();
    private readonly ITimerComponent _timerComponent = new TimerComponent();

    public DbTransmitterQueue()
    {
        _timerComponent.Elapsed += TimerComponentOnElapsed;
        // 1000 ms × 60 × 5 minutes = 300,000 ms between flushes.
        _timerComponent.Init(1000 * 60 * TimerIntervalMinutes, true);
    }

    private void TimerComponentOnElapsed(object? sender, ElapsedEventArgs elapsedEventArgs)
    {
        string[] items;
        lock (_locker)
        {
            // A stack's ToArray lists the newest message first, so batches are logged in reverse
            // arrival order.
            items = ToArray();
            // Snapshot and Clear share the lock with AddMessage, so a message pushed there cannot
            // land between them and be lost.
            if (!IsEmpty) Clear();
        }

        // Logged outside the lock so adders are not blocked while the batch is serialized; an
        // empty interval is still logged with count 0.
        WriteToLog(items);
    }

    internal void AddMessage(string message)
    {
        lock (_locker)
        {
            Push(message);
        }
    }

    private void WriteToLog(IEnumerable<string> items)
    {
        DbTransmitterMessagesCollection transmitterMessagesCollection = new(items);
        Logger.ErrorWithoutException("Transmit-DbMessageQuantityTransmitterQueue", transmitterMessagesCollection.Count.ToString(), transmitterMessagesCollection.ToLogString());
    }
}
