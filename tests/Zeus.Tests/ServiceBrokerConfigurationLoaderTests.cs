/*
 * A two-entry settings file is written at the service root, read back through the loader, and then
 * deleted, after which the loader must return an empty collection. The finally block always
 * restores the text that was there before.
 */
using ServiceBroker.Infrastructure.Configuration;
using WeR.Infrastructure.Utilities.Service;
using Xunit;

namespace Zeus.Tests;

[Collection(ServiceBrokerFileCollection.Name)]
public class ServiceBrokerConfigurationLoaderTests
{
    private static readonly string ConfigPath = Path.Combine(ServiceUtilitiesHelper.GetServiceRootPath(), "servicebrokerconfig.json");

    [Fact]
    public void ReadsPublisherAndSubscriberEntriesAndIsEmptyWithoutFile()
    {
        var shipped = File.ReadAllText(ConfigPath);
        try
        {
            File.WriteAllText(ConfigPath, """
                {"configurations":[
                  {"name":"p","machineId":"m","moduleId":"Zeus","serviceName":"svc","serviceId":"s1","logicUnitId":"Parser","serviceBrokerType":"Publisher"},
                  {"name":"c","machineId":"m","moduleId":"Zeus","serviceName":"svc","serviceId":"s1","logicUnitId":"ADLParser","serviceBrokerType":"Subscriber"}]}
                """);
            var collection = ServiceBrokerConfigurationLoader.GetServiceBrokerConfigurationCollection();

            var subscriber = Assert.Single(collection.GetConfigurationsByType(ServiceBrokerConfigurationBrokerTypeEnum.Subscriber));
            Assert.Equal("ADLParser", subscriber.LogicUnitId);
            // The lookup uses "parser" while the file says "Parser", so the match must ignore
            // case.
            var publisher = collection.GetByItemBy("parser", ServiceBrokerConfigurationBrokerTypeEnum.Publisher);
            Assert.Equal("svc", publisher.ToLoaderParameters().ServiceName);

            // The file is deleted inside try, so the finally block still rewrites it.
            File.Delete(ConfigPath);
            Assert.Empty(ServiceBrokerConfigurationLoader.GetServiceBrokerConfigurationCollection().Configurations);
        }
        finally
        {
            File.WriteAllText(ConfigPath, shipped);
        }
    }
}
