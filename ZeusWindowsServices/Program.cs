using System.Runtime.InteropServices;
using LORRITOR.Zeus.Core.Model.Ioc;
using ServiceBroker.Infrastructure.Configuration;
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

var configurations = ServiceBrokerConfigurationLoader.GetServiceBrokerConfigurationCollection().Configurations;
foreach (var item in configurations)
{
    logger.Info("Main", $"Service broker entry {item.Name}: {item.ServiceBrokerType} of logic unit {item.LogicUnitId}");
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
logger.Info("Main", "ZeusWindowsServices stopped");
