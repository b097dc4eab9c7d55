/*
 * Narrows a generic payload to T. Subclasses can override ConvertMessage to change how that is
 * done.
 */
using System.Diagnostics.CodeAnalysis;

namespace ServiceBroker.Infrastructure.Interfaces.Consumer;

public class ServiceBrokerMessageConverter<T>
    where T : class, IServerMessagePayload
{
    public T? GetMessage(IServerMessagePayload message)
    {
        return ConvertMessage(message);
    }

    [return: MaybeNull]
    protected virtual T ConvertMessage(IServerMessagePayload message)
    {
        // The "as" cast gives null when the payload is not a T.
        return message as T;
    }
}
