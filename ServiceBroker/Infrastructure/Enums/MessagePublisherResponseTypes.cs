/*
 * Lists the outcomes a publish attempt can report, numbered from zero.
 */
namespace ServiceBroker.Infrastructure.Enums
{
    public enum MessagePublisherResponseTypes
    {
        Ok = 0,
        Error = 1,
        Delayed = 2,
        Offline = 3
    }
}
