/*
 * Registers the event uploader's services with the container. The assemblies manager and both
 * caches are singletons, SubscriberManager takes the default lifetime, and the two consumers are
 * registered by name. The system parameter and email registrations map those interfaces to their
 * implementations.
 */
using LORRITOR.EventUploader.Infrastructure.Interfaces;
using LORRITOR.Zeus.Core.Model.Ioc;
using ServiceBroker.Infrastructure.Interfaces.Consumer;
using WeR.Infrastructure.Configuration.Email;
using WeR.Infrastructure.SystemParameters;

namespace LORRITOR.EventUploader.Infrastructure;

/// <summary>
/// The event uploader's registrations. The plug-ins are not registered: the container makes a new
/// one of the named type for each subscriber.
/// </summary>
public class EventUploaderContainerFactory : IContainerFactory
{
    public void Register(IIocManager iocManager)
    {
        // EupSubscriberManagerCache resolves a manager once per subscriber id and keeps it, so
        // each subscriber keeps its own plug-ins and error state.
        iocManager.RegisterType<ISubscriberManager, SubscriberManager>();
        iocManager.RegisterType<IExtensionsAssembliesManager, ExtensionsAssembliesManager>(IocRegistrationLifetime.Singleton);
        // As singletons, every message and both consumers share one panel map and one set of
        // subscriber managers.
        iocManager.RegisterType<IEupPanelCache, EupPanelCache>(IocRegistrationLifetime.Singleton);
        iocManager.RegisterType<IEupSubscriberManagerCache, EupSubscriberManagerCache>(IocRegistrationLifetime.Singleton);
        iocManager.RegisterType<IServiceBrokerMessageConsumer, EupHealthCareMessageConsumer>(EupHealthCareMessageConsumer.RegistrationName);
        iocManager.RegisterType<IServiceBrokerMessageConsumer, EupSubscriberManagerMessageConsumer>(EupSubscriberManagerMessageConsumer.RegistrationName);

        iocManager.RegisterType<ISystemParametersDataManager, SystemParametersManager>();
        iocManager.RegisterType<IEmailSender, EmailSender>();
    }
}
