/*
 * Envelope header: version, message id, optional delay and priority, and the retry count the
 * consumer raises on each resend.
 */
using System;
using ServiceBroker.Infrastructure.Interfaces;

namespace ServiceBroker.Infrastructure.Messages
{
    public class ServerMessageHeader : IServerMessgeHeader
    {
        public Version Version { get; set; }

        public Guid Id { get; set; }

        public int? DelayTime { get; set; }

        public int RetryCount { get; set; }

        public int? Priority { get; set; }
    }
}
