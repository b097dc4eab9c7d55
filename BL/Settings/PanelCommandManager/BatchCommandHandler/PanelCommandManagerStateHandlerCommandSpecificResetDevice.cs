/*
 * Sends a reset command to one panel in a batch, with optional reason and connection arguments
 * taken from the command's attributes. Each argument is looked up by its code, parsed as an
 * integer and left at 0 when absent. The reset then goes out over the panel's preferred sending
 * method, and its status is copied to the result item.
 */
using System;
using System.Linq;
using WeR.Infrastructure.Entites;
using WeR.Infrastructure.Enums;
using WeR.Infrastructure.Interfaces.Api;
using WeR.Infrastructure.Interfaces.Panel;
using WeR.Infrastructure.Interfaces.Panel.BatchCommandHandler;
using WeR.Infrastructure.JsonEntities;

namespace BL.Settings.PanelCommandManager.BatchCommandHandler
{
    public class PanelCommandManagerStateHandlerCommandSpecificResetDevice : PanelCommandManagerStateHandlerCommandSpecific,
                                                                             IPanelCommandManagerStateHandlerCommandSpecificResetDevice
    {

        /// <summary>
        /// Internal handling of command specific
        /// </summary>
        /// <param name="panelData"></param>
        /// <param name="result"></param>
        /// <param name="commandsExecutor"></param>
        protected override void HandleInternal(IBatchPanelData panelData, IPanelCommandManagerStateHandleResultItemCommand result, IFacadeCommandsExecutor commandsExecutor)
        {
            // Default values
            int reason = 0;
            // 0 is what reaches ResetDevice for either argument when the batch command does not
            // carry it.
            int connectionType = 0;

            // Get command args
            var reasonArgument = CommandAttributes.FirstOrDefault(o => o.Key == BatchFilePanelCommandArgumentCodesEnum.ResetDeviceReason);
            if (reasonArgument != null)
            {
                // Only the first attribute with this code is used. int.Parse throws on text that
                // is not an integer, so a value like "abc" stops the handler before any command is
                // sent.
                reason = int.Parse(reasonArgument.Value);
            }

            var connectionTypeArgument = CommandAttributes.FirstOrDefault(o => o.Key == BatchFilePanelCommandArgumentCodesEnum.ResetDeviceConection);
            if (connectionTypeArgument != null)
            {
                connectionType = int.Parse(connectionTypeArgument.Value);
            }

            // Get panel's communication channel type
            string newAccountNumberResult;
            // The out account number, not panelData.AccountNumber, is the second account argument
            // passed to ResetDevice.
            var communicationType = commandsExecutor.GetPanelPreferedSendingMethod(Convert.ToInt32(panelData.AccountNumber), out newAccountNumberResult);

            // Execute
            StatusResult executeResult = commandsExecutor.ResetDevice(panelData.AccountNumber, newAccountNumberResult, communicationType, reason, connectionType);

            // Process result
            result.ResultStatusFromResult(executeResult);
        }
    }
}
