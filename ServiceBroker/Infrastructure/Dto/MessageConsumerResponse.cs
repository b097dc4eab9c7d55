/*
 * Result types for message consumers and publishers, built through factory methods, plus a check
 * over a batch of publish results.
 */
using System.Collections.Generic;
using System.Linq;
using ServiceBroker.Infrastructure.Enums;

namespace ServiceBroker.Infrastructure.Dto;

public class MessageConsumerResponse
{
    public static MessageConsumerResponse CreateOk()
    {
        return new MessageConsumerResponse { ResponseType = MessageConsumerResponseTypes.Ok };
    }

    /// <summary>
    /// Despite its name, this sets the result type to Error.
    /// </summary>
    public static MessageConsumerResponse Nack()
    {
        return new MessageConsumerResponse { ResponseType = MessageConsumerResponseTypes.Error };
    }

    public MessageConsumerResponseTypes ResponseType { get; set; }
}

public class MessagePublisherResponse
{
    public static MessagePublisherResponse CreateOk()
    {
        return new MessagePublisherResponse { ResponseType = MessagePublisherResponseTypes.Ok };
    }

    public static MessagePublisherResponse CreateDelayed()
    {
        return new MessagePublisherResponse { ResponseType = MessagePublisherResponseTypes.Delayed };
    }

    public static MessagePublisherResponse CreateOffline()
    {
        return new MessagePublisherResponse { ResponseType = MessagePublisherResponseTypes.Offline };
    }

    /// <summary>
    /// Only Offline counts as failure, so a Delayed publish is still a success.
    /// </summary>
    public bool IsSuccessResponse()
    {
        return ResponseType != MessagePublisherResponseTypes.Offline;
    }

    public MessagePublisherResponseTypes ResponseType { get; set; }
}

public static class MessagePublisherResponseExt
{
    /// <summary>
    /// True as soon as one response is Offline. An empty sequence gives false.
    /// </summary>
    public static bool IsAnyResponseNotSuccess(this IEnumerable<MessagePublisherResponse> responses)
    {
        return responses.Any(o => !o.IsSuccessResponse());
    }
}
