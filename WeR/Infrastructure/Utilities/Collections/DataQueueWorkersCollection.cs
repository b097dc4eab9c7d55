using System;
using System.Collections.Concurrent;
using System.Threading;

namespace WeR.Infrastructure.Utilities.Collections
{
    /// <summary>
    /// A queue that a fixed number of background workers empty, each item handed to the action given
    /// to Start. An exception of the action is swallowed so that the worker goes on.
    /// </summary>
    public class DataQueueWorkersCollection<T>
    {
        private readonly BlockingCollection<T> _items = new BlockingCollection<T>();
        private readonly int _workers;

        public DataQueueWorkersCollection(int workers)
        {
            _workers = workers;
        }

        public void Start(Action<T> action)
        {
            for (var i = 0; i < _workers; i++)
            {
                new Thread(() =>
                {
                    foreach (var item in _items.GetConsumingEnumerable())
                    {
                        try
                        {
                            action(item);
                        }
                        catch (Exception)
                        {
                        }
                    }
                }) { IsBackground = true }.Start();
            }
        }

        public void Add(T item)
        {
            _items.Add(item);
        }
    }
}
