/*
 * Payload of the FtpManagerJob message type: which kind of job to run and the batch it belongs to.
 */
using ServiceBroker.Infrastructure.Interfaces.Payloads;
using System;
using WeR.Infrastructure.Interfaces.Panel;

namespace ServiceBroker.Infrastructure.Messages.Payloads
{
    public class FtpManagerJobServerMessagePayload : ServerMessagePayloadBase, IFtpManagerJobServerMessagePayload
    {
        public FtpManagerJobTypesEnum JobType { get; set; }

        public Guid BatchId { get; set; }
    }
}
