/*
 * Payload naming an Ftp manager job by its FtpManagerJobTypesEnum value and a batch Guid under
 * protobuf tags 10 and 11.
 */
using System;
using ProtoBuf;
using WeR.Infrastructure.Interfaces.Panel;

namespace ServiceBroker.Infrastructure.Interfaces.Payloads
{
    [ProtoContract]
    public interface IFtpManagerJobServerMessagePayload : IServerMessagePayload
    {
        [ProtoMember(10)]
        FtpManagerJobTypesEnum JobType { get; set; }

        [ProtoMember(11)]
        Guid BatchId { get; set; }
   }
}
