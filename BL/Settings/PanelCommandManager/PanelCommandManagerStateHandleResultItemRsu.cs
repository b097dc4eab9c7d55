/*
 * Records the outcome of one panel command step and turns it into a batch panel status. One of
 * three setters fills the inherited ResultItemStatus, plus ErrorMessage for failures that carry a
 * message. GetNewStatus, ShouldUpdateRetry and GetResultDescriptionString then read only that
 * stored state, so a setter must run first.
 */
using System;
using System.Text;
using WeR.Infrastructure;
using WeR.Infrastructure.Interfaces.Panel;

namespace BL.Settings.PanelCommandManager
{
     public class PanelCommandManagerStateHandleResultItemRsu :
          PanelCommandManagerStateHandleResultItem, IPanelCommandManagerStateHandleResultItemRsu
     {
          /// <summary>
          /// Written only by the exception path and the condition-match error path, and read only
          /// when building the description.
          /// </summary>
          private string _errorMessage;

          private string ErrorMessage
          {
               get => _errorMessage;
               set => _errorMessage = value;
          }

          /// <summary>
          /// currentStatus is ignored, so the result depends only on ResultItemStatus; any value
          /// outside the three named cases maps to NextStatus, the same as NextStatus itself.
          /// </summary>
          public override BatchPanelStatus GetNewStatus(BatchPanelStatus currentStatus)
          {
               switch (ResultItemStatus)
               {
                    case PanelCommandManagerStateHandleResultItemStatusEnum.Success:
                         return BatchPanelStatus.PendingToStatus;
                    case PanelCommandManagerStateHandleResultItemStatusEnum.Error:
                         return BatchPanelStatus.Error;
                    case PanelCommandManagerStateHandleResultItemStatusEnum.NextStatus:
                         return BatchPanelStatus.NextStatus;
                    default:
                         return BatchPanelStatus.NextStatus;
               }
          }

          /// <summary>
          /// True for Success, Error and any other status; false only for NextStatus.
          /// </summary>
          public override bool ShouldUpdateRetry()
          {
               return ResultItemStatus != PanelCommandManagerStateHandleResultItemStatusEnum.NextStatus;
          }

          /// <summary>
          /// For example, Error with message "timeout" gives the lines "Error" and "ErrorMessage:
          /// timeout"; with no message, only the status line is written.
          /// </summary>
          protected override string GetResultDescriptionString()
          {
               var stringBuilder = new StringBuilder();
               stringBuilder.AppendLine(ResultItemStatus.ToString());

               if (!string.IsNullOrEmpty(ErrorMessage))
                    stringBuilder.AppendLine($"ErrorMessage: {ErrorMessage}");

               return stringBuilder.ToString();
          }

          /// <summary>
          /// Sets only the status; ErrorMessage keeps whatever an earlier call stored.
          /// </summary>
          public void ResultStatusFromResult(bool commandResult)
          {
               ResultItemStatus = commandResult ? PanelCommandManagerStateHandleResultItemStatusEnum.Success : PanelCommandManagerStateHandleResultItemStatusEnum.Error;
          }

          public void ResultStatusFromException(Exception exception)
          {
               ResultItemStatus = PanelCommandManagerStateHandleResultItemStatusEnum.Error;
               ErrorMessage = exception.Message;
          }

          public void ResultFromStateConditionMatchResult(
               BatchFileStateDataConditionMatchResult stateConditionMatchResult)
          {
               // Statuses other than Success and Error leave both ResultItemStatus and
               // ErrorMessage unchanged.
               switch (stateConditionMatchResult.Status)
               {
                    case BatchFileStateDataConditionMatchResultTypesEnum.Success:
                         ResultItemStatus = PanelCommandManagerStateHandleResultItemStatusEnum.Success;
                         break;
                    case BatchFileStateDataConditionMatchResultTypesEnum.Error:
                         ResultItemStatus = PanelCommandManagerStateHandleResultItemStatusEnum.Error;
                         ErrorMessage = stateConditionMatchResult.Message;
                         break;
               }
          }
     }
}
