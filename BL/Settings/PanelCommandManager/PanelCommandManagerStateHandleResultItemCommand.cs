/*
 * Records one panel command's outcome as a result status with an optional error message, and turns
 * it into batch panel state. The status is set from a command Result (Ok becomes Success, any
 * other response becomes Failed with the result's message) or from an exception (always Failed
 * with its message). The overrides turn that status into the next batch panel status, a retry flag
 * and a text description.
 */
using System;
using System.Text;
using WeR.Infrastructure.Interfaces.Panel;
using WeR.Infrastructure.JsonEntities;

namespace BL.Settings.PanelCommandManager
{
    public class PanelCommandManagerStateHandleResultItemCommand : PanelCommandManagerStateHandleResultItem, IPanelCommandManagerStateHandleResultItemCommand
    {
        private string _errorMessage;

        private string ErrorMessage { get => _errorMessage; set => _errorMessage = value; }

        /// <summary>
        /// currentStatus is not used: Success maps to Completed, TryAgain to RunResume and Failed
        /// to Error, and any other enum value also falls back to RunResume.
        /// </summary>
        public override BatchPanelStatus GetNewStatus(BatchPanelStatus currentStatus)
        {
            switch (ResultItemStatus)
            {
                case PanelCommandManagerStateHandleResultItemStatusEnum.Success:
                    return BatchPanelStatus.Completed;
                case PanelCommandManagerStateHandleResultItemStatusEnum.TryAgain:
                    return BatchPanelStatus.RunResume;
                case PanelCommandManagerStateHandleResultItemStatusEnum.Failed:
                    return BatchPanelStatus.Error;
            }
            return BatchPanelStatus.RunResume;
        }

        /// <summary>
        /// Is true for every status except TryAgain, so both Success and Failed report true.
        /// </summary>
        public override bool ShouldUpdateRetry() => ResultItemStatus != PanelCommandManagerStateHandleResultItemStatusEnum.TryAgain;

        protected override string GetResultDescriptionString()
        {
            StringBuilder sb = new StringBuilder();

            // The status name is always the first line, and the ErrorMessage line follows only
            // when a message is set, so a Success result is usually just the status name.
            sb.AppendLine(ResultItemStatus.ToString());

            if (!string.IsNullOrEmpty(ErrorMessage))
            {
                sb.AppendLine(string.Format("ErrorMessage: {0}", ErrorMessage));
            }

            return sb.ToString();
        }

        public void ResultStatusFromResult(Result commandResult)
        {
            PanelCommandManagerStateHandleResultItemStatusEnum resultStatus = PanelCommandManagerStateHandleResultItemStatusEnum.Failed;

            if (commandResult.Response == ResponseCode.Ok)
            {
                resultStatus = PanelCommandManagerStateHandleResultItemStatusEnum.Success;
            }
            else
            {
                resultStatus = PanelCommandManagerStateHandleResultItemStatusEnum.Failed;
                // Only the failure branch writes ErrorMessage; on Ok the message is left as it
                // was, so text from an earlier call remains.
                ErrorMessage = commandResult.Message;
            }

            ResultItemStatus = resultStatus;
        }

        /// <summary>
        /// Never yields TryAgain, whatever the exception type.
        /// </summary>
        public void ResultStatusFromException(Exception exception)
        {
            ResultItemStatus = PanelCommandManagerStateHandleResultItemStatusEnum.Failed;
            ErrorMessage = exception.Message;
        }
    }
}
