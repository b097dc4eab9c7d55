/*
 * Asks one panel in a batch to send its events log file. It gets the panel's preferred sending
 * method, sends the command over it and stores the returned status in the result item.
 */
using System;
using WeR.Infrastructure.Entites;
using WeR.Infrastructure.Interfaces.Api;
using WeR.Infrastructure.Interfaces.Panel;
using WeR.Infrastructure.Interfaces.Panel.BatchCommandHandler;
using WeR.Infrastructure.JsonEntities;

namespace BL.Settings.PanelCommandManager.BatchCommandHandler
{
    public class PanelCommandManagerStateHandlerCommandSpecificSendEventsLogFile : PanelCommandManagerStateHandlerCommandSpecific,
                                                                                   IPanelCommandManagerStateHandlerCommandSpecificSendEventsLogFile
    {
        /// <summary>
        /// Internal handling of command specific
        /// </summary>
        /// <param name="panelData"></param>
        /// <param name="result"></param>
        /// <param name="commandsExecutor"></param>
        protected override void HandleInternal(IBatchPanelData panelData, IPanelCommandManagerStateHandleResultItemCommand result, IFacadeCommandsExecutor commandsExecutor)
        {
            string newAccountNumberResult = null;
            var accountNumber = panelData.AccountNumber;
            // The out value from this call is passed to SendEventsLogFileCommand beside the
            // original account number, so this call must come first.
            var communicationType = commandsExecutor.GetPanelPreferedSendingMethod(Convert.ToInt32(accountNumber), out newAccountNumberResult);
            var statusResult = commandsExecutor.SendEventsLogFileCommand(accountNumber, newAccountNumberResult, communicationType);
            // The command's status becomes the status of this batch item.
            result.ResultStatusFromResult(statusResult);
        }
    }
}
