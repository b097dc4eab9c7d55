/*
 * Registers configuration file generation with the IoC container: the handler, a builder factory,
 * builders and data providers under names, the builder data and its init data sources, an external
 * file JSON parser, rule panel info and configsets, the FTP utility with its configuration loader,
 * the facade command executor, and the consumer of push requests.
 */
using BL.Settings.Adl.Rules;
using LORRITOR.Zeus.Core.Model.Enums;
using LORRITOR.Zeus.Core.Model.Ioc;
using ServiceBroker.Infrastructure.Interfaces.Consumer;
using Stubs.CommandService;
using WeR.DataAccess;
using WeR.Infrastructure.Interfaces.Api;
using WeR.Infrastructure.Interfaces.ConfigurationFileCreation;
using WeR.Infrastructure.Interfaces.Helpers;
using WeR.Infrastructure.Interfaces.Policies.Adl.Rules;
using WeR.Infrastructure.Utilities.Ftp;

namespace BL.Settings.Adl.ConfigFileGeneration
{
    /// <summary>
    /// Panel configuration files: the handler, builders by service package, data providers by the
    /// names the handler asks for, the FTP utility, the command service and the consumer of
    /// configuration file requests.
    /// </summary>
    public class ConfigFileGenerationContainerFactory : IContainerFactory
    {
        public void Register(IIocManager iocManager)
        {
            iocManager.RegisterType<IAdlConfigFileHandler, AdlConfigFileHandler>();
            iocManager.RegisterType<IAdlConfigFileBuilderFactory, AdlConfigFileBuilderFactoryBase>();
            // Builders are named by PanelServicePackages members through ToString. Family and
            // NewHttp both get AdlConfigFileBuilder, and Pro and WeGuard2 both get
            // AdlConfigFileBuilderAnalytics, so a lookup must use the enum member's name text.
            iocManager.RegisterType<IAdlConfigFileBuilder, AdlConfigFileBuilder>(PanelServicePackages.Family.ToString());
            iocManager.RegisterType<IAdlConfigFileBuilder, AdlConfigFileBuilder>(PanelServicePackages.NewHttp.ToString());
            iocManager.RegisterType<IAdlConfigFileBuilder, AdlConfigFileBuilderAnalytics>(PanelServicePackages.Pro.ToString());
            iocManager.RegisterType<IAdlConfigFileBuilder, AdlConfigFileBuilderAnalytics>(PanelServicePackages.WeGuard2.ToString());
            // Data providers are named the same way: DeviceBatch gives the batch provider and
            // Complete gives the database provider.
            iocManager.RegisterType<IAdlConfigFileBuilderDataProvider, AdlConfigFileBuilderDataProviderBatch>(AdlConfigFileBuilderDataProviderTypeEnum.DeviceBatch.ToString());
            iocManager.RegisterType<IAdlConfigFileBuilderDataProvider, AdlConfigFileBuilderDataProviderDb>(AdlConfigFileBuilderDataProviderTypeEnum.Complete.ToString());
            iocManager.RegisterType<IAdlConfigFileBuilderData, AdlConfigFileBuilderData>();
            iocManager.RegisterType<IAdlConfigFileBuilderDataProviderInitDataBatch, AdlConfigFileBuilderDataProviderInitDataBatch>();
            iocManager.RegisterType<IAdlConfigFileBuilderDataProviderInitDataExternalFile, AdlConfigFileBuilderDataProviderInitDataExternalFile>();
            iocManager.RegisterType<IAdlConfigFileExternalFileJsonParser, AdlConfigFileExternalFileJsonParser>();
            iocManager.RegisterType<IAdlAccountRulesPanelInfo, AdlAccountRulesPanelInfo>();
            iocManager.RegisterType<IRulesConfigsetProvider, RulesConfigsetProvider>();
            iocManager.RegisterType<IConfigFileFtpUtility, ConfigFileFtpUtility>();
            iocManager.RegisterType<IFtpUtilityConfigurationLoader, FtpUtilityConfigurationLoader>();
            // This is registered as a singleton, unlike the rest, so one FacadeCommandsExecutor
            // serves every resolve.
            iocManager.RegisterType<IFacadeCommandsExecutor, FacadeCommandsExecutor>(IocRegistrationLifetime.Singleton);
            // Named by the consumer's own RegistrationName, the same field that the consumer class
            // defines.
            iocManager.RegisterType<IServiceBrokerMessageConsumer, PushConfigFileGenerationConsumer>(PushConfigFileGenerationConsumer.RegistrationName);
        }
    }
}
