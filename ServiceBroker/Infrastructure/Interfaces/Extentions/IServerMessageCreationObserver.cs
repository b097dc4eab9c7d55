/*
 * Observer hook that receives an IServerMessage through OnCreate.
 */
namespace ServiceBroker.Infrastructure.Interfaces.Extentions
{
    public interface IServerMessageCreationObserver
    {
        void OnCreate(IServerMessage serverMessage);
    }
}
