/*
 * Runs a batch of panel commands. The batch file name is parsed, ignoring case, into a command
 * code, and that code's name picks a specific handler from the IoC container. For listed panels,
 * the handler is initialized once with the batch attributes and then run per panel, with each
 * outcome added to the shared results. Offline panels only get Timeout items built by the same
 * handler.
 */
using System;
using System.Collections.Generic;
using WeR.Infrastructure.AOP;
using WeR.Infrastructure.Enums;
using WeR.Infrastructure.Infrastructure.Ioc;
using WeR.Infrastructure.Interfaces.Panel;
using WeR.Infrastructure.Interfaces.Panel.BatchCommandHandler;
#pragma warning disable 8453

namespace BL.Settings.PanelCommandManager
{
    public class PanelCommandManagerStateHandlerCommand : PanelCommandManagerStateHandlerBase<IPanelBatchFileDataCommand>, IPanelCommandManagerStateHandlerCommand
    {
        [BaseMethodAspect]
        protected override void HandleInternal(IPanelBatchFileDataCommand batchFileData, IPanelCommandManagerStateHandleResult results)
        {
            try
            {
                // The handler is resolved before the loop, so an unrecognized file name throws
                // before any panel is processed.
                IPanelCommandManagerStateHandlerCommandSpecific specificHandler = GetSpecificHandler(batchFileData);
                List<IPanelBatchFileDataAttribute> attributes = batchFileData.Attributes;
                // Init must run before any Handle call. The same attributes apply to every panel
                // in the batch.
                specificHandler.Init(attributes);
                foreach (IBatchPanelData batchPanelData in batchFileData.BatchPanelsCollection)
                {
                    HandleSpecificPanel(results, specificHandler, batchPanelData);
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        [BaseMethodAspect]
        private IPanelCommandManagerStateHandlerCommandSpecific GetSpecificHandler(IPanelBatchFileDataCommand batchFileData)
        {
            IPanelCommandManagerStateHandlerCommandSpecific specificHandler = null;
            try
            {
                // Parsing ignores case, so a lower-case file name matches the same code. A name
                // that matches no code throws instead of yielding a null handler.
                BatchFilePanelCommandCodesEnum batchFilePanelCommandCodesEnum = (BatchFilePanelCommandCodesEnum)Enum.Parse(typeof(BatchFilePanelCommandCodesEnum), batchFileData.FileName, true);
                // The key is the enum's own spelling of the name, not the file name, so
                // differently cased file names resolve the same registration.
                specificHandler = IocManager.Instance.Resolve<IPanelCommandManagerStateHandlerCommandSpecific>(batchFilePanelCommandCodesEnum.ToString());
            }
            catch (Exception ex)
            {
                throw;
            }

            return specificHandler;
        }

        [BaseMethodAspect]
        protected override void HandleOffline(IPanelBatchFileDataCommand batchFileData, IPanelCommandManagerStateHandleResult results, List<IBatchPanelData> offlinePanels)
        {
            try
            {
                // Init is not called here, because offline panels never reach Handle.
                IPanelCommandManagerStateHandlerCommandSpecific specificHandler = GetSpecificHandler(batchFileData);

                foreach (IBatchPanelData batchPanelData in offlinePanels)
                {
                    var resultItem = specificHandler.GetResultItemNewInstance(batchPanelData);
                    // Offline panels are never contacted, so each is reported as a timeout.
                    resultItem.ResultItemStatus = PanelCommandManagerStateHandleResultItemStatusEnum.Timeout;
                    results.Add(resultItem);
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        [BaseMethodAspect]
        private void HandleSpecificPanel(IPanelCommandManagerStateHandleResult results, IPanelCommandManagerStateHandlerCommandSpecific specificHandler, IBatchPanelData panelData)
        {
            try
            {
                // This inner catch keeps one failing panel from stopping the rest of the batch.
                // The outer catch only sees failures in logging or in building the error item.
                try
                {
                    IPanelCommandManagerStateHandleResultItem resultItem = specificHandler.Handle(panelData);
                    results.Add(resultItem);
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, "HandleSpecificPanel", panelData);
                    // The error item comes from the handler, so its type matches the items Handle
                    // returns, and its status is set from the exception.
                    var resultItem = specificHandler.GetResultItemNewInstance(panelData);
                    resultItem.ResultStatusFromException(ex);
                    results.Add(resultItem);
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        [BaseMethodAspect]
        protected override PanelBatchFileCommandTypeEnum GetBatchCommandType()
        {
            // Identifies this handler as the one for command-type batches.
            return PanelBatchFileCommandTypeEnum.Command;
        }
    }
}
