/*
 * Counts, per publisher id, how many holders currently use each publisher, so idle publishers can
 * be found and their counts cleared. All three methods take the same private lock. That makes each
 * check-then-write in Set atomic, which the dictionary's own per-call thread safety would not.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using ServiceBroker.Infrastructure.Interfaces;

namespace ServiceBroker.Infrastructure.Cache
{
    public class PublisherUsageCounter : ConcurrentDictionary<Guid, int>
    {
        private readonly object _lock = new object();

        /// <summary>
        /// When inUse is true, adds one, first creating the entry at zero. When it is false,
        /// subtracts one, but never below zero and never creates an entry, so releasing an unknown
        /// id does nothing. Example: two acquires then three releases leave 0.
        /// </summary>
        public void Set(IPaganiniPublisher publisher, bool inUse)
        {
            lock (_lock)
            {
                if (inUse)
                {
                    if (!ContainsKey(publisher.Id))
                    {
                        this[publisher.Id] = 0;
                    }
                    this[publisher.Id]++;
                }
                else
                {
                    if (ContainsKey(publisher.Id) && this[publisher.Id] > 0)
                    {
                        this[publisher.Id]--;
                    }
                }
            }
        }

        /// <summary>
        /// Only ids already present are reset to 0; ids not yet in the dictionary are not added.
        /// </summary>
        public void ResetUsageValues(List<Guid> ids)
        {
            lock (_lock)
            {
                foreach (var publisher in this.Where(o => ids.Contains(o.Key)))
                {
                    this[publisher.Key] = 0;
                }
            }
        }

        /// <summary>
        /// Includes entries just reset or released down to 0; ids that were never acquired are
        /// absent, so they are not reported.
        /// </summary>
        public List<Guid> GetPublisherIdsWithZeroUsages()
        {
            lock (_lock)
            {
                return this.Where(o => o.Value <= 0).Select(o => o.Key).ToList();
            }
        }
    }
}
