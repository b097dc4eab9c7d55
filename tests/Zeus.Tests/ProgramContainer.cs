using LORRITOR.Zeus.Core.Model.Ioc;
using ServiceBroker.Infrastructure.Configuration;
using WeR.Infrastructure.Infrastructure.Ioc;

namespace Zeus.Tests;

/// <summary>
/// The container as the program fills it at start: every part's IContainerFactory, once.
/// </summary>
public static class ProgramContainer
{
    private static readonly Lazy<IIocManager> Registered = new(() =>
    {
        foreach (var factoryType in typeof(ServiceBrokerConfigurationLoader).Assembly.GetTypes()
                     .Where(t => typeof(IContainerFactory).IsAssignableFrom(t) && t.IsClass && !t.IsAbstract))
        {
            ((IContainerFactory)Activator.CreateInstance(factoryType)).Register(IocManager.Instance);
        }

        return IocManager.Instance;
    });

    public static IIocManager Instance => Registered.Value;
}
