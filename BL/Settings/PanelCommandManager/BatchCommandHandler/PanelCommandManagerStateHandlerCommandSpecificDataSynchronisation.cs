/*
 * Runs a data-synchronisation command for one batch panel. It looks up the panel's preferred
 * sending method by account number, sends the command with that method, and copies the command's
 * status into the result item.
 */
using System;
using WeR.Infrastructure.AOP;
using WeR.Infrastructure.AOP.LogAspects;
using WeR.Infrastructure.Infrastructure.Ioc;
using WeR.Infrastructure.Interfaces.Api;
using WeR.Infrastructure.Interfaces.Panel;
using WeR.Infrastructure.Interfaces.Panel.BatchCommandHandler;
using WeR.Infrastructure.JsonEntities;

namespace BL.Settings.PanelCommandManager.BatchCommandHandler
{
    public class PanelCommandManagerStateHandlerCommandSpecificDataSynchronisation : PanelCommandManagerStateHandlerCommandSpecific, IPanelCommandManagerStateHandlerCommandSpecificDataSynchronisation
    {

        [LogAspect]
        protected override void HandleInternal(IBatchPanelData panelData, IPanelCommandManagerStateHandleResultItemCommand result, IFacadeCommandsExecutor commandsExecutor)
        {
            string accountNumber = panelData.AccountNumber;

            string preferdSendingTypeParam;
            // The account number has to be numeric: Convert.ToInt32 throws FormatException on
            // non-numeric text and returns 0 for null. The out value goes into the command
            // together with the method.
            var preferdSendingType = commandsExecutor.GetPanelPreferedSendingMethod(Convert.ToInt32(accountNumber),out preferdSendingTypeParam);
            Result commandResult = commandsExecutor.DataSynchronisationCommand(accountNumber, preferdSendingTypeParam, preferdSendingType);
            result.ResultStatusFromResult(commandResult);
        }
    }
}
