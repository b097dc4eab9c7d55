/*
 * Lists consumer outcomes. Completed and Nack share the values of Ok and Error, so a switch cannot
 * have cases for both names of a pair.
 */
namespace ServiceBroker.Infrastructure.Enums
{
    public enum MessageConsumerResponseTypes
    {
        Ok = 0,
        Error = 1,
        NoAction = 2,
        ToDeadLetter = 3,
        Completed = Ok,
        Nack = Error
    }
}
