namespace WeR.Infrastructure.Interfaces.ServiceBroker
{
    public interface IServiceBrokerDataAccess
    {
        /// <summary> The service broker configuration JSON stored under the key, or blank. </summary>
        string GetServiceBrokerConfigurationForServiceByKey(string configKey);
    }
}
