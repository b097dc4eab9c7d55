/*
 * Starts the service host. It registers every container factory into the IoC container, starts a
 * consumer for each subscriber entry of the service broker configuration, and opens a TCP listener
 * for panels, plus a TLS listener when a certificate is set. It then blocks until Ctrl+C or
 * SIGTERM and shuts down: listeners first, then consumers, then caches.
 */
using System.Net;
using System.Runtime.InteropServices;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using LORRITOR.EventUploader.Infrastructure.Interfaces;
using LORRITOR.Zeus.Core.Model.Ioc;
using NetCoreServer;
using ServiceBroker.Infrastructure.Cache;
using ServiceBroker.Infrastructure.Configuration;
using ServiceBroker.Infrastructure.Interfaces;
using TcpListenerService;
using WeR.Infrastructure.Configuration;
using WeR.Infrastructure.EnvironmentVariables;
using WeR.Infrastructure.Infrastructure.Ioc;
using WeR.Infrastructure.Logging;
using WeR.Infrastructure.Logging.Entites;

var logger = new Logger(typeof(Program), WeRLogicalUnit.ZeusWindowsServices);

// Every part registers its classes into the one container.
var iocManager = IocManager.Instance;
// Only concrete IContainerFactory classes in the assembly of ServiceBrokerConfigurationLoader are
// registered, and each needs a parameterless constructor for Activator.CreateInstance.
// Registration comes before anything is resolved, as the shutdown relies on.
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
// Only Subscriber entries get consumers. One entry's failure is logged and the rest still start; a
// failed consumer is left out of the list, so shutdown skips it.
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

// Panels connect over TCP, and over TLS when a certificate is set.
var settings = ConfigurationReaderHandler.Instance;
var address = IPAddress.Parse(settings.GetValue(EnvironmentVariableTypesEnum.TcpListenerAddress, "127.0.0.1"));
var connectionTimeout = settings.GetValue(EnvironmentVariableTypesEnum.TcpListenerConnectionTimeout, 300);
var tcpServer = new TcpListenerTcpServer(address, settings.GetValue(EnvironmentVariableTypesEnum.TcpListenerPort, 5000), connectionTimeout);
tcpServer.Start();
logger.Info("Main", $"Listening for panels on {tcpServer.Endpoint}");
TcpListenerSslServer sslServer = null;
var certificate = settings.GetValue(EnvironmentVariableTypesEnum.TcpListenerCertificate, string.Empty);
// With no certificate path, sslServer stays null, which is why the shutdown stops it with ?.
if (certificate.Length > 0)
{
    // Loads the PKCS#12 file with a null password and allows TLS 1.2 and 1.3.
    var sslContext = new SslContext(SslProtocols.Tls12 | SslProtocols.Tls13, X509CertificateLoader.LoadPkcs12FromFile(certificate, null));
    sslServer = new TcpListenerSslServer(sslContext, address, settings.GetValue(EnvironmentVariableTypesEnum.TcpListenerSslPort, 5001), connectionTimeout);
    sslServer.Start();
    logger.Info("Main", $"Listening for panels over TLS on {sslServer.Endpoint}");
}

using var stopped = new ManualResetEventSlim();
Console.CancelKeyPress += (_, e) =>
{
    // Cancelling the default handling keeps the process alive, so the shutdown steps below run.
    e.Cancel = true;
    stopped.Set();
};
using var sigterm = PosixSignalRegistration.Create(PosixSignal.SIGTERM, context =>
{
    // Cancels SIGTERM's default termination so the shutdown steps below run.
    context.Cancel = true;
    stopped.Set();
});

logger.Info("Main", "ZeusWindowsServices started");
stopped.Wait();
tcpServer.Stop();
sslServer?.Stop();
// Every consumer is told to prepare before any is forced to stop.
consumers.ForEach(o => o.PrepareToStop());
consumers.ForEach(o => o.ForceStop());
iocManager.Resolve<IEupSubscriberManagerCache>().OnServiceStop();
ServiceBrokerCache.Instance.OnServiceStop();
logger.Info("Main", "ZeusWindowsServices stopped");
