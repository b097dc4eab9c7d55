/*
 * Creates configuration files for each panel in a configuration-file batch and records one result
 * row per panel in the shared results collection. For each batch panel it looks up the device type
 * and service packages, fills account rules and batch init data, and asks the config file handler
 * to initialise the file. The row's status comes from that call's result or from any exception it
 * throws. Successful rows are then pruned from the collection. Offline panels get an Offline row
 * with no file work.
 */
using System;
using System.Collections.Generic;
using WeR.Infrastructure.AOP;
using WeR.Infrastructure.Infrastructure.Ioc;
using WeR.Infrastructure.Interfaces.ConfigurationFileCreation;
using WeR.Infrastructure.Interfaces.Panel;
using WeR.Infrastructure.Interfaces.Policies.Adl.Rules;

namespace BL.Settings.PanelCommandManager
{
    public class PanelCommandManagerStateHandlerConfigurationFile :
        PanelCommandManagerStateHandlerBase<IPanelBatchFileDataConfigurationFile>,
        IPanelCommandManagerStateHandlerConfigurationFile
    {
        private readonly IAdlConfigFileHandler _configFileHandler;
        /// <summary>
        /// Looked up by account number to supply each panel's device type, service packages and
        /// account.
        /// </summary>
        private readonly IPanelsDataManagerAdl _panelsDataManager;

        public PanelCommandManagerStateHandlerConfigurationFile(IAdlConfigFileHandler configFileHandler,
          IPanelsDataManagerAdl panelsDataManager)
        {
            _configFileHandler = configFileHandler;
            _panelsDataManager = panelsDataManager;
        }

        protected override void HandleInternal(IPanelBatchFileDataConfigurationFile batchFileData, IPanelCommandManagerStateHandleResult results)
        {
            foreach (var batchPanelData in batchFileData.BatchPanelsCollection)
            {
                // This lookup sits outside the try below, so an exception here ends the loop and
                // leaves the remaining panels unprocessed.
                var panelHardwareServicePackageId = _panelsDataManager.GetPanelHardwareServicePackageId(batchPanelData.AccountNumber);
                // The account rules identify the target panel by account number and panel id for
                // the config file handler.
                var accountRules = IocManager.Instance.Resolve<IAdlAccountRules>();
                accountRules.AccountIdentifier = batchPanelData.AccountNumber;
                accountRules.PanelId = batchPanelData.PanelId;
                // The init data mixes batch-wide values (attributes, batch id, db id) with this
                // panel's device type and service packages.
                var providerInitData = IocManager.Instance.Resolve<IAdlConfigFileBuilderDataProviderInitDataBatch>();
                providerInitData.PanelConfigurationAttributes = batchFileData.PanelConfigurationAttributesData;
                providerInitData.BatchId = batchFileData.BatchId;
                providerInitData.BatchIdentifier = batchFileData.DbId;
                providerInitData.PanelDeviceType = panelHardwareServicePackageId.DeviceType;
                providerInitData.PanelServicePackages = panelHardwareServicePackageId.PanelServicePackage;
                var resultRow = IocManager.Instance.Resolve<IPanelCommandManagerStateHandleResultItemConfigurationFile>();
                resultRow.AccountNumber = panelHardwareServicePackageId.Account;
                resultRow.PanelId = batchPanelData.PanelId;
                // Only the config file call is guarded: its failure becomes this panel's status,
                // and the loop moves on to the next panel.
                try
                {
                    var result = _configFileHandler.InitConfigFileForBatch(providerInitData, accountRules);
                    resultRow.ResultStatusFromResult(result);
                }
                catch (Exception ex)
                {
                    resultRow.ResultStatusFromException(ex);
                }

                results.Add(resultRow);
            }

            // This prunes the whole results collection, so any success item already in it is
            // removed too, not only the rows added above.
            results.RemoveSuccessResults();
        }

        /// <summary>
        /// Offline panels never reach the config file handler; each simply gets a row marked
        /// Offline.
        /// </summary>
        protected override void HandleOffline(IPanelBatchFileDataConfigurationFile batchFileData, IPanelCommandManagerStateHandleResult results, List<IBatchPanelData> offlinePanels)
        {
            foreach (var batchPanelData in offlinePanels)
            {
                var resultRow = IocManager.Instance.Resolve<IPanelCommandManagerStateHandleResultItemConfigurationFile>();
                resultRow.AccountNumber = batchPanelData.AccountNumber;
                resultRow.PanelId = batchPanelData.PanelId;
                resultRow.ResultItemStatus = PanelCommandManagerStateHandleResultItemStatusEnum.Offline;

                results.Add(resultRow);
            }
        }

        /// <summary>
        /// Reports ConfigurationFile as this handler's batch command type.
        /// </summary>
        protected override PanelBatchFileCommandTypeEnum GetBatchCommandType()
        {
            return PanelBatchFileCommandTypeEnum.ConfigurationFile;
        }
    }
}
