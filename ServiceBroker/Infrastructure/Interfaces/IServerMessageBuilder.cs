/*
 * Builds a complete IServerMessage from a given payload.
 */
namespace ServiceBroker.Infrastructure.Interfaces
{
    public interface IServerMessageBuilder
    {
        IServerMessage Build(IServerMessagePayload payloadData);
    }
}
