using Xunit;

namespace Zeus.Tests;

/// <summary>
/// Tests that rewrite the service broker settings beside the program run one at a time.
/// </summary>
[CollectionDefinition(Name, DisableParallelization = true)]
public class ServiceBrokerFileCollection
{
    public const string Name = "service broker settings files";
}
