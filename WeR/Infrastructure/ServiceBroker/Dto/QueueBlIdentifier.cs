namespace WeR.Infrastructure.ServiceBroker.Dto
{
    /// <summary>
    /// Names the business-logic consumer that a queue hands its messages to.
    /// </summary>
    public class QueueBlIdentifier
    {
    }
}
