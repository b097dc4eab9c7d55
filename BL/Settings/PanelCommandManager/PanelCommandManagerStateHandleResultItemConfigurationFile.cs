/*
 * Records the outcome of a panel configuration-file command and turns it into a batch panel
 * status. One of three setters fills the shared ResultItemStatus from a boolean command result, an
 * exception or a state-condition match, and sets ErrorMessage where a failure carries text.
 * GetNewStatus, ShouldUpdateRetry and the description then read that state. None of these setters
 * assigns Failed.
 */
using System;
using System.Text;
using WeR.Infrastructure.Interfaces.Panel;

namespace BL.Settings.PanelCommandManager;

public class PanelCommandManagerStateHandleResultItemConfigurationFile : PanelCommandManagerStateHandleResultItem,
    IPanelCommandManagerStateHandleResultItemConfigurationFile
{
    private string ErrorMessage { get; set; }

    /// <summary>
    /// currentStatus is ignored; the mapping depends only on ResultItemStatus.
    /// </summary>
    public override BatchPanelStatus GetNewStatus(BatchPanelStatus currentStatus)
    {
        switch (ResultItemStatus)
        {
            case PanelCommandManagerStateHandleResultItemStatusEnum.Done:
                return BatchPanelStatus.WaitingForNextProcess;
            case PanelCommandManagerStateHandleResultItemStatusEnum.Failed:
                return BatchPanelStatus.Failed;
            case PanelCommandManagerStateHandleResultItemStatusEnum.Error:
                return BatchPanelStatus.Error;
        }
        // Any status not handled above, such as one no setter here assigned, falls back to Failed.
        return BatchPanelStatus.Failed;
    }

    public override bool ShouldUpdateRetry()
    {
        // Retry is updated for Done and Error alike; only Failed skips it.
        return ResultItemStatus != PanelCommandManagerStateHandleResultItemStatusEnum.Failed;
    }


    protected override string GetResultDescriptionString()
    {
        StringBuilder stringBuilder = new StringBuilder();
        stringBuilder.AppendLine($"{ResultItemStatus}");
        if (!string.IsNullOrEmpty(ErrorMessage))
        {
            stringBuilder.AppendLine($"ErrorMessage: {ErrorMessage}");
        }

        return stringBuilder.ToString();
    }

    public void ResultStatusFromResult(bool commandResult)
    {
        // ErrorMessage is left as it was, so an earlier message survives a later true result.
        ResultItemStatus = commandResult
            ? PanelCommandManagerStateHandleResultItemStatusEnum.Done
            : PanelCommandManagerStateHandleResultItemStatusEnum.Error;
    }

    public void ResultStatusFromException(Exception exception)
    {
        ResultItemStatus = PanelCommandManagerStateHandleResultItemStatusEnum.Error;
        ErrorMessage = exception.Message;
    }

    public void ResultFromStateConditionMatchResult(BatchFileStateDataConditionMatchResult stateConditionMatchResult)
    {
        // Statuses other than True and Error leave ResultItemStatus unchanged.
        switch (stateConditionMatchResult.Status)
        {
            case BatchFileStateDataConditionMatchResultTypesEnum.True:
                ResultItemStatus = PanelCommandManagerStateHandleResultItemStatusEnum.Done;
                break;
            case BatchFileStateDataConditionMatchResultTypesEnum.Error:
                ResultItemStatus = PanelCommandManagerStateHandleResultItemStatusEnum.Error;
                ErrorMessage = stateConditionMatchResult.Message;
                break;
        }
    }
}
