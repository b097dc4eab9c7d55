using System.Runtime.InteropServices;
using LORRITOR.Zeus.Core.Model.Ioc;
using ServiceBroker.Infrastructure.Cache;
using ServiceBroker.Infrastructure.Configuration;
using ServiceBroker.Infrastructure.Interfaces;
using WeR.Infrastructure.Infrastructure.Ioc;
using WeR.Infrastructure.Logging;
using WeR.Infrastructure.Logging.Entites;

var logger = new Logger(typeof(Program), WeRLogicalUnit.ZeusWindowsServices);

// Every part registers its classes into the one container.
var iocManager = IocManager.Instance;
foreach (var factoryType in typeof(ServiceBrokerConfigurationLoader).Assembly.GetTypes()
             .Where(t => typeof(IContainerFactory).IsAssignableFrom(t) && t.IsClass && !t.IsAbstract))
{
    ((IContainerFactory)Activator.CreateInstance(factoryType)).Register(iocManager);
}

var configurations = ServiceBrokerConfigurationLoader.GetServiceBrokerConfigurationCollection();
foreach (var item in configurations.Configurations)
{
    logger.Info("Main", $"Service broker entry {item.Name}: {item.ServiceBrokerType} of logic unit {item.LogicUnitId}");
}

var consumers = new List<IPaganiniConsumer>();
foreach (var item in configurations.GetConfigurationsByType(ServiceBrokerConfigurationBrokerTypeEnum.Subscriber))
{
    try
    {
        consumers.Add(ServiceBrokerCache.Instance.Get<IPaganiniConsumer>(item));
    }
    catch (Exception ex)
    {
        logger.Error(ex, "Main", $"The consumer of logic unit {item.LogicUnitId} did not start");
    }
}

using var stopped = new ManualResetEventSlim();
Console.CancelKeyPress += (_, e) =>
{
    e.Cancel = true;
    stopped.Set();
};
using var sigterm = PosixSignalRegistration.Create(PosixSignal.SIGTERM, context =>
{
    context.Cancel = true;
    stopped.Set();
});

logger.Info("Main", "ZeusWindowsServices started");
stopped.Wait();
consumers.ForEach(o => o.PrepareToStop());
consumers.ForEach(o => o.ForceStop());
ServiceBrokerCache.Instance.OnServiceStop();
logger.Info("Main", "ZeusWindowsServices stopped");
