using LORRITOR.Zeus.Core.Model.Ioc;
using ServiceBroker.Infrastructure.Interfaces.Consumer;
using WeR.DataAccess;
using WeR.Infrastructure.Interfaces.Panel;

namespace BL.Settings.FtpManager
{
    /// <summary>
    /// Batches: their FTP file steps and the consumer of FTP manager jobs, the batch records and
    /// the data access they are kept in. Everything is transient: batches are filled in after they
    /// are resolved.
    /// </summary>
    public class FtpManagerContainerFactory : IContainerFactory
    {
        public void Register(IIocManager iocManager)
        {
            iocManager.RegisterType<IPanelBatchFileHandler, PanelBatchFileHandler>();
            iocManager.RegisterType<IBatchFileManager, BatchFileManager>();
            iocManager.RegisterType<IPanelBatchFileDataCommand, PanelBatchFileDataCommand>();
            iocManager.RegisterType<IPanelBatchFileDataRsu, PanelBatchFileDataRsu>();
            iocManager.RegisterType<IPanelBatchFileDataConfigurationFile, PanelBatchFileDataConfigurationFile>();
            iocManager.RegisterType<IPanelBatchFileDataAttribute, PanelBatchFileDataAttribute>();
            iocManager.RegisterType<IBatchPanelData, BatchPanelData>();
            iocManager.RegisterType<IBatchPanelsCollection, BatchPanelsCollection>();
            iocManager.RegisterType<IBasePanelBatchSearchResult, BasePanelBatchSearchResult>();
            iocManager.RegisterType<IServiceBrokerMessageConsumer, FtpManagerJobConsumer>(FtpManagerJobConsumer.RegistrationName);
        }
    }
}
