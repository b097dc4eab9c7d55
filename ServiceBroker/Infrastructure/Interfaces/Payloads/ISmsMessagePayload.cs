/*
 * SMS payload with a phone number and message text under tags 11 and 12; the Encoding object is
 * ProtoIgnore, so only its string form under tag 13 is written.
 */
using ProtoBuf;
using System.Text;

namespace ServiceBroker.Infrastructure.Interfaces.Payloads
{
    public interface ISmsMessagePayload : IServerMessagePayload
    {
        [ProtoMember(11)]
        string PhoneNumber { get; set; }

        [ProtoMember(12)]
        string Message { get; set; }

        [ProtoIgnore]
        Encoding MessagEncoding { get; set; }

        [ProtoMember(13)]
        string? SerializedMessagEncoding { get; set; }
        
    }
}
