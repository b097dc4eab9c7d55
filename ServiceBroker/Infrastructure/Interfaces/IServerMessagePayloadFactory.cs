/*
 * Creates a payload of the requested type T through the generic Build.
 */
namespace ServiceBroker.Infrastructure.Interfaces
{
    public interface IServerMessagePayloadFactory
    {
        T Build<T>() where T : IServerMessagePayload;
    }
}
