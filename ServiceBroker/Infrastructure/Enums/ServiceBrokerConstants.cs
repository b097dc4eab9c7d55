/*
 * Role names "Publisher" and "Consumer", each equal to its own field name.
 */
namespace ServiceBroker.Infrastructure.Enums;

public class ServiceBrokerConstants
{
    public static string Publisher = nameof(Publisher);
    public static string Consumer = nameof(Consumer);
}
