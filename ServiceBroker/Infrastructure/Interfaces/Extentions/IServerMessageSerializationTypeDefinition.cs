/*
 * Reports a sequence of ServerMessageTypes values through GetMessageTypes.
 */
using System.Collections.Generic;
using ServiceBroker.Infrastructure.Enums;

namespace ServiceBroker.Infrastructure.Interfaces.Extentions
{
    public interface IServerMessageSerializationTypeDefinition
    {
        IEnumerable<ServerMessageTypes> GetMessageTypes();
    }
}
