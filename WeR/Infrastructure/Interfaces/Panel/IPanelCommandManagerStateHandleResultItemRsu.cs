using System;

namespace WeR.Infrastructure.Interfaces.Panel
{
    /// <summary>
    /// The outcome of the download commands sent to one panel of an RSU batch.
    /// </summary>
    public interface IPanelCommandManagerStateHandleResultItemRsu : IPanelCommandManagerStateHandleResultItem
    {
        void ResultStatusFromResult(bool commandResult);

        void ResultStatusFromException(Exception exception);

        void ResultFromStateConditionMatchResult(BatchFileStateDataConditionMatchResult stateConditionMatchResult);
    }
}
