namespace WeR.Infrastructure.Interfaces.ServiceBroker
{
    public interface IExchangePubConfiguration
    {
    }
}
