/*
 * Keeps one ISubscriberManager per subscriber id in a dictionary, locking on the dictionary
 * itself. On a miss, Get creates, initializes and stores a manager. Remove disposes and drops one
 * manager, and OnServiceStop disposes and drops them all. Load reads the subscriber row and then
 * its filter rows over one connection, building the DTO that Init takes.
 */
using System.Collections.Generic;
using LORRITOR.EventUploader.Infrastructure.Interfaces;
using WeR.DataAccess;
using WeR.Infrastructure.Communication.EventUploader;
using WeR.Infrastructure.Infrastructure.Ioc;
using WeR.Infrastructure.Logging;
using WeR.Infrastructure.Logging.Entites;

namespace LORRITOR.EventUploader.Infrastructure;

/// <summary>
/// One subscriber manager per subscriber, made on first use from the subscriber's row
/// (EupSubscriberTbl) and its filters (EupSubscriberFilterTbl).
/// </summary>
public class EupSubscriberManagerCache : DataAccessBase, IEupSubscriberManagerCache
{
    private static readonly Logger Logger = new(typeof(EupSubscriberManagerCache), WeRLogicalUnit.EventPublish);
    /// <summary>
    /// Each manager disposes its own plug-ins, so whatever takes a manager out of this map disposes
    /// it.
    /// </summary>
    private readonly Dictionary<int, ISubscriberManager> _subscriberManagers = new();

    public ISubscriberManager Get(int id)
    {
        lock (_subscriberManagers)
        {
            // Creation, including Load's database reads, runs inside the lock, so two threads
            // asking for the same id get the same manager. If Load or Init throws, nothing is
            // stored, and the next call tries again.
            if (!_subscriberManagers.TryGetValue(id, out var subscriberManager))
            {
                subscriberManager = IocManager.Instance.Resolve<ISubscriberManager>();
                subscriberManager.Init(Load(id));
                // Every change into or out of error mode is logged as a warning naming the
                // subscriber.
                subscriberManager.OnTransmissionErrorStateChanged += (_, e) => Logger.Warn(nameof(Get), $"Subscriber {e.Id} in error mode: {e.InErrorMode}");
                _subscriberManagers[id] = subscriberManager;
            }

            return subscriberManager;
        }
    }

    public void OnServiceStop()
    {
        lock (_subscriberManagers)
        {
            foreach (var subscriberManager in _subscriberManagers.Values)
            {
                subscriberManager.Dispose();
            }

            _subscriberManagers.Clear();
        }
    }

    public void Remove(int id)
    {
        lock (_subscriberManagers)
        {
            // An unknown id does nothing. A later Get for a removed id reloads the subscriber from
            // the database.
            if (_subscriberManagers.Remove(id, out var subscriberManager))
            {
                subscriberManager.Dispose();
            }
        }
    }

    private static EupSubscriberManagerDto Load(int id)
    {
        using var connection = OpenConnection();
        var reader = CreateCommand(connection, "SELECT FormatterType, TransmitterType FROM EupSubscriberTbl WHERE SubscriberId = @subscriberId", ("@subscriberId", id)).ExecuteReader();
        // A subscriber with no row throws KeyNotFoundException, and no entry is added for that id.
        if (!reader.Read())
        {
            reader.Close();
            throw new KeyNotFoundException($"No event uploader subscriber {id}");
        }

        var subscriberManagerDto = new EupSubscriberManagerDto { Id = id, FormatterType = reader.GetString(0), TransmitterType = reader.GetString(1) };
        reader.Close();
        // The first reader is closed before this second command runs on the same connection.
        reader = CreateCommand(connection, "SELECT FilterType FROM EupSubscriberFilterTbl WHERE SubscriberId = @subscriberId", ("@subscriberId", id)).ExecuteReader();
        while (reader.Read())
        {
            subscriberManagerDto.FilterTypes.Add(reader.GetString(0));
        }

        reader.Close();
        return subscriberManagerDto;
    }
}
