/*
 * Maps a "ServiceBrokerConfiguration" section in the application config file to typed elements and
 * turns them into loader parameters. The section holds a required "Configurations" collection of
 * elements, each carrying the same fields as the JSON entries, but with the broker type kept as
 * plain text. The extension methods convert the whole collection, or one element picked by logic
 * unit and type, into PaganiniLoadingParamters.
 */
using System.Configuration;
using System.Linq;
using ServiceBroker.Infrastructure.Dto;
using WeR.Infrastructure.Configuration;

namespace ServiceBroker.Infrastructure.Configuration;

public class ServiceBrokerConfigurationSection : ConfigurationSection
{
    /// <summary>
    /// Name the section must be registered under in the config file.
    /// </summary>
    public const string ConfigurationSectionName = "ServiceBrokerConfiguration";

    [ConfigurationProperty("Configurations", IsRequired = true)]
    [ConfigurationCollection(typeof(ServiceBrokerConfigurationElement), AddItemName = "add", ClearItemsName = "clear", RemoveItemName = "remove")]
    public GenericConfigurationElementCollection<ServiceBrokerConfigurationElement> ServiceBrokerConfigurations
    {
        get => (GenericConfigurationElementCollection<ServiceBrokerConfigurationElement>)this["Configurations"];
    }

    public ServiceBrokerConfigurationElement GetBy(string logicUnitId, string serviceBrokerType)
    {
        // Single throws InvalidOperationException when no element matches or when more than one
        // does. Both values are compared exactly, with case, unlike the JSON lookup, which ignores
        // case for the logic unit.
        return ServiceBrokerConfigurations.Single(o => o.LogicUnitId == logicUnitId && o.ServiceBrokerType == serviceBrokerType);
    }
}

public class ServiceBrokerConfigurationElement : ConfigurationElement
{
    /// <summary>
    /// Each attribute name is the property's own name, so the XML must use "Name", "MachineId" and
    /// so on, with that exact spelling.
    /// </summary>
    private const string NameAttribute = nameof(Name);
    private const string MachineIdAttribute = nameof(MachineId);
    private const string ModuleIdAttribute = nameof(ModuleId);
    private const string ServiceNameAttribute = nameof(ServiceName);
    private const string ServiceIdAttribute = nameof(ServiceId);
    private const string LogicUnitIdAttribute = nameof(LogicUnitId);
    private const string ServiceBrokerTypeAttribute = nameof(ServiceBrokerType);

    [ConfigurationProperty(NameAttribute, IsRequired = true)]
    public string Name
    {
        get => (string)this[NameAttribute];
        set => this[NameAttribute] = value;
    }

    [ConfigurationProperty(MachineIdAttribute, IsRequired = true)]
    public string MachineId
    {
        get => (string)this[MachineIdAttribute];
        set => this[MachineIdAttribute] = value;
    }

    [ConfigurationProperty(ModuleIdAttribute, IsRequired = true)]
    public string ModuleId
    {
        get => (string)this[ModuleIdAttribute];
        set => this[ModuleIdAttribute] = value;
    }

    [ConfigurationProperty(ServiceNameAttribute, IsRequired = true)]
    public string ServiceName
    {
        get => (string)this[ServiceNameAttribute];
        set => this[ServiceNameAttribute] = value;
    }

    [ConfigurationProperty(ServiceIdAttribute, IsRequired = true)]
    public string ServiceId
    {
        get => (string)this[ServiceIdAttribute];
        set => this[ServiceIdAttribute] = value;
    }

    [ConfigurationProperty(LogicUnitIdAttribute, IsRequired = true)]
    public string LogicUnitId
    {
        get => (string)this[LogicUnitIdAttribute];
        set => this[LogicUnitIdAttribute] = value;
    }

    /// <summary>
    /// Unlike the JSON entry, the type is kept as a string and is never parsed into the enum here.
    /// </summary>
    [ConfigurationProperty(ServiceBrokerTypeAttribute, IsRequired = true)]
    public string ServiceBrokerType
    {
        get => (string)this[ServiceBrokerTypeAttribute];
        set => this[ServiceBrokerTypeAttribute] = value;
    }
}

public static class ServiceBrokerConfigurationExtentions
{
    /// <summary>
    /// Returns one parameter object per element, in the order the collection enumerates them.
    /// </summary>
    public static IEnumerable<PaganiniLoadingParamters> ToLoaderParameters(this ServiceBrokerConfigurationSection config)
    {
        var paramters = new List<PaganiniLoadingParamters>();

        foreach (var serviceBrokerConfiguration in config.ServiceBrokerConfigurations)
        {
            paramters.Add(serviceBrokerConfiguration.ToLoaderParameters());
        }

        return paramters;
    }

    /// <summary>
    /// Throws the same way GetBy does when the logic unit and type pair is missing or repeated.
    /// </summary>
    public static PaganiniLoadingParamters ToLoaderParameters(this ServiceBrokerConfigurationSection config, string logicUnitId, string serviceBrokerType)
    {
        return config.GetBy(logicUnitId, serviceBrokerType).ToLoaderParameters();
    }

    /// <summary>
    /// Same field mapping as the JSON entry: Name, LogicUnitId and ServiceBrokerType are dropped.
    /// </summary>
    public static PaganiniLoadingParamters ToLoaderParameters(this ServiceBrokerConfigurationElement config)
    {
        return new PaganiniLoadingParamters
               {
                   MachineIdentifier = config.MachineId, ModuleIdentifier = config.ModuleId, ServiceIdentifier = config.ServiceId, ServiceName = config.ServiceName
               };
    }
}
