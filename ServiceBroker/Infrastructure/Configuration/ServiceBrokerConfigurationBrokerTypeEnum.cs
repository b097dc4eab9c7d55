/*
 * Tells the cache's lookup by logic unit id whether a publisher or a subscriber is wanted.
 */
namespace ServiceBroker.Infrastructure.Configuration
{
    public enum ServiceBrokerConfigurationBrokerTypeEnum
    {
        Publisher,
        Subscriber
    }
}
