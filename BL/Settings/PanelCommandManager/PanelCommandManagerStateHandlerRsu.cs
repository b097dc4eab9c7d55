/*
 * Sends RSU FTP configuration commands for each panel in a batch and records one result item per
 * panel, resolving each item from the IoC container. Each panel's send runs in its own try block,
 * so an exception is stored on that panel's item and the loop carries on to the next panel.
 * Successful items are then removed from the results. Offline panels are added with an Exception
 * status and get no send attempt.
 */
using System;
using System.Collections.Generic;
using WeR.Infrastructure.Interfaces.AdlEventModel;
using WeR.Infrastructure.Interfaces.ConfigurationFileCreation;
using WeR.Infrastructure.Interfaces.Panel;
using WeR.Infrastructure.Infrastructure.Ioc;

namespace BL.Settings.PanelCommandManager;

public class PanelCommandManagerStateHandlerRsu : PanelCommandManagerStateHandlerBase<IPanelBatchFileDataRsu>,
    IPanelCommandManagerStateHandlerRsu
{
    private readonly IPanelsDataManagerAdl _panelsDataManager;
    private readonly IAdlConfigFileHandler _configFileHandler;

    public PanelCommandManagerStateHandlerRsu(IPanelsDataManagerAdl panelsDataManager, IAdlConfigFileHandler configFileHandler)
    {
        _panelsDataManager = panelsDataManager;
        _configFileHandler = configFileHandler;
    }

    protected override void HandleInternal(IPanelBatchFileDataRsu batchFileData, IPanelCommandManagerStateHandleResult results)
    {
        foreach (var panel in batchFileData.BatchPanelsCollection)
        {
            // Only the lookup's Account is used, as the item's account number; the FTP send below
            // still uses panel.AccountNumber.
            var hardwareServicePackageIdResult = _panelsDataManager.GetPanelHardwareServicePackageId(panel.AccountNumber);

            var stateHandleResultItem = IocManager.Instance.Resolve<IPanelCommandManagerStateHandleResultItemRsu>();
            stateHandleResultItem.AccountNumber = hardwareServicePackageIdResult.Account;
            stateHandleResultItem.PanelId = panel.PanelId;

            try
            {
                var sendFtpCommandsResult = _configFileHandler.SendFtpCommandsForRsu(
                    panel.AccountNumber,
                    batchFileData.FilePath,
                    batchFileData.DbId,
                    batchFileData.FileType);

                stateHandleResultItem.ResultStatusFromResult(sendFtpCommandsResult);
            }
            catch (Exception e)
            {
                stateHandleResultItem.ResultStatusFromException(e);
            }

            // Every item is added, success or failure, and then pruned at the end.
            results.Add(stateHandleResultItem);
        }

        // Runs once, after the loop, so with three panels and one failed send the results should
        // keep just the failed panel's item.
        results.RemoveSuccessResults();
    }

    protected override void HandleOffline(IPanelBatchFileDataRsu batchFileData, IPanelCommandManagerStateHandleResult results, List<IBatchPanelData> offlinePanels)
    {
        foreach (var offlinePanel in offlinePanels)
        {
            var stateHandleResultItem = IocManager.Instance.Resolve<IPanelCommandManagerStateHandleResultItemRsu>();

            stateHandleResultItem.AccountNumber = offlinePanel.AccountNumber;
            stateHandleResultItem.PanelId = offlinePanel.PanelId;
            // Offline panels are recorded with the Exception status because no command is sent to
            // them.
            stateHandleResultItem.ResultItemStatus = PanelCommandManagerStateHandleResultItemStatusEnum.Exception;

            results.Add(stateHandleResultItem);
        }
    }

    protected override PanelBatchFileCommandTypeEnum GetBatchCommandType() => PanelBatchFileCommandTypeEnum.RsuFtpConfigFile;
}
