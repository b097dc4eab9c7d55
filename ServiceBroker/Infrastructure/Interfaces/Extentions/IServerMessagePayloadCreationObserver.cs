/*
 * Observer hook that receives an IServerMessagePayload through OnCreate.
 */
namespace ServiceBroker.Infrastructure.Interfaces.Extentions
{
    public interface IServerMessagePayloadCreationObserver
    {
        void OnCreate(IServerMessagePayload payload);
    }
}
